/*
 * Each test builds a baslangic, which brings up a new in-memory server with no users on a free
 * loopback port and runs the startup scene, then feeds it the command lines a player would type
 * and checks the printed screen or PlayerPrefs. The constructor clears PlayerPrefs and sets
 * purchases to be declined, since both are static and would otherwise carry over from the previous
 * test. The helpers keep only the final screen, so an assertion sees what the last command left.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The game keeps its state in statics, as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start's commands, as a player would, against the server stand-in.
/// </summary>
public class oyunTestleri
{
	public oyunTestleri()
	{
		PlayerPrefs.DeleteAll();
		UnityPurchasing.odemeYapildi = false;
	}

	static string komutlar(baslangic oyun, params string[] satirlar)
	{
		string ekran = null;
		foreach (string satir in satirlar) ekran = oyun.komut(satir);
		return ekran;
	}

	static string uyeOl(baslangic oyun, string eposta)
	{
		// Returns the screen after the signup click: GameMenu when the server accepts it, or the
		// server's error when the e-mail is taken.
		return komutlar(oyun, "open uye", "type inpAd Ada", "type inpSoyad Yıldız", "type inpEposta " + eposta, "type inpSifre gizli", "toggle tgKadin on", "click btnUyeolClick");
	}

	// ABANDON answered right (A), BRIEF wrong (only one of its two synonyms), then the clock runs out.
	static string tur(baslangic oyun)
	{
		return komutlar(oyun, "open timetrial", "toggle AToggle on", "click sendAnswerAndGetNextQuestion", "toggle BToggle on", "click sendAnswerAndGetNextQuestion", "wait 61");
	}

	[Fact]
	public void acilis_kayitli_kullaniciyi_oyun_menusune_digerini_ana_menuye_goturur()
	{
		using (baslangic oyun = new baslangic()) Assert.StartsWith("== MainMenu ==", oyun.ekran());
		// PlayerPrefs outlives the first baslangic, while the second brings a new server with no
		// users; the second start is still expected to reach GameMenu from the stored userid.
		PlayerPrefs.SetString("userid", "1");
		using (baslangic oyun = new baslangic()) Assert.StartsWith("== GameMenu ==", oyun.ekran());
	}

	[Fact]
	public void ana_menu_giris_ekranini_acar()
	{
		using baslangic oyun = new baslangic();
		// click with two words sends the first as the method name and the rest as its argument:
		// SendMessage("changeScene", "login") on the scene's script.
		Assert.StartsWith("== login ==", oyun.komut("click changeScene login"));
	}

	[Fact]
	public void giris_bos_alani_ve_yanlis_sifreyi_gosterir_dogru_sifreyle_kullaniciyi_saklar()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		// The password box is never typed here, so it keeps the empty text an InputField starts
		// with and the form counts as incomplete.
		Assert.Contains("Text: Tüm Alanları Doldurun", komutlar(oyun, "click resetUserPrefs", "click changeScene login", "type inputEposta ada@ornek.test", "click btnGirisClick"));
		// This text is the server's err for an unknown e-mail and password pair, carried through
		// to a Text on screen.
		Assert.Contains("Text: E-posta veya şifre hatalı", komutlar(oyun, "type inputSifre yanlis", "click btnGirisClick"));
		Assert.StartsWith("== GameMenu ==", komutlar(oyun, "type inputSifre gizli", "click btnGirisClick"));
		Assert.Equal("ada@ornek.test", PlayerPrefs.GetString("email"));
		Assert.False(PlayerPrefs.HasKey("sifre"));
	}

	[Fact]
	public void uyelik_cinsiyetsiz_uyarir_kaydeder_ve_alinmis_epostayi_gosterir()
	{
		using baslangic oyun = new baslangic();
		// No gender toggle is on, so the same fields are refused until tgErkek is set.
		Assert.Contains("Text: Tüm Alanları Doldurun", komutlar(oyun, "open uye", "type inpAd Ada", "type inpSoyad Yıldız", "type inpEposta ada@ornek.test", "type inpSifre gizli", "click btnUyeolClick"));
		Assert.StartsWith("== GameMenu ==", komutlar(oyun, "toggle tgErkek on", "click btnUyeolClick"));
		Assert.Equal("Ada", PlayerPrefs.GetString("ad"));
		Assert.Contains("Text: Bu e-posta adresi zaten kayıtlı", uyeOl(oyun, "ada@ornek.test"));
	}

	[Fact]
	public void oyun_menusu_yardimi_gosterir_ve_cikista_kullaniciyi_siler()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		Assert.Contains("Text: Ödüllü yarışmaları buradan takip et.", oyun.komut("click hlp_yarisma"));
		Assert.StartsWith("== MainMenu ==", oyun.komut("click resetUserPrefs"));
		Assert.False(PlayerPrefs.HasKey("userid"));
	}

	[Fact]
	public void abonelik_yoksa_tur_satin_almaya_gider_odenen_satin_alma_bir_ay_ekler()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		Assert.Contains("Abone olmalısınız", oyun.komut("click singlePlayer"));
		// Purchases are declined while odemeYapildi is false, and the PaymentDeclined reason
		// reaches the screen through iapDugmesi.
		Assert.Contains("Text: Satınalma hatası PaymentDeclined", oyun.komut("buy aylik"));
		UnityPurchasing.odemeYapildi = true;
		Assert.StartsWith("== GameMenu ==", oyun.komut("buy aylik"));
		// The server extends a subscription from now when none is running, so the first paid month
		// ends one month from today.
		Assert.Contains("txt_durum: " + DateTime.Now.AddMonths(1).ToString("dd/MM/yyyy"), oyun.komut("click satinAl"));
		Assert.StartsWith("== timetrial ==", komutlar(oyun, "click back", "click singlePlayer"));
	}

	[Fact]
	public void tur_sorulari_gosterir_durakladiginda_saat_durur_sure_bitince_ozete_gecer()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		string ekran = oyun.komut("open timetrial");
		Assert.Contains("soru_txt: Which of the following expressions is synonymous with  ABANDON", ekran);
		Assert.Contains("lbl_e: claim", ekran);
		komutlar(oyun, "toggle AToggle on", "click sendAnswerAndGetNextQuestion", "toggle BToggle on", "click sendAnswerAndGetNextQuestion");
		// wait 61 runs 61 / 0.02 = 3050 frames; while paused, the round still shows timetrial and
		// the pause dialog.
		ekran = komutlar(oyun, "click pauseGame", "wait 61");
		Assert.StartsWith("== timetrial ==", ekran);
		Assert.Contains("dialog PauseDialogBox", ekran);
		ekran = komutlar(oyun, "click resumeGame", "wait 61");
		// After resuming, 61 more seconds outrun the round, and the summary lists both words with
		// one correct answer.
		Assert.Contains("list_item_y(Clone): ABANDON\nlist_item(Clone): BRIEF\ndogruSayisi: 1\nsaniye: 60 saniyede", ekran);
	}

	[Fact]
	public void tur_bes_sorudan_sonra_yeni_sorular_alir()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		oyun.komut("open timetrial");
		// Five answers use up the first batch; the server then hands out the next five questions,
		// taking words by position in its list, and FRAGILE comes first.
		Assert.Contains("synonymous with  FRAGILE", komutlar(oyun, Enumerable.Repeat("click sendAnswerAndGetNextQuestion", 5).ToArray()));
	}

	[Fact]
	public void puan_tablosu_oyuncuyu_skoru_ve_sirasiyla_gosterir()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		Assert.Contains("txt_sira: Sonuç Yok", oyun.komut("click btnLeaderBoard"));
		tur(oyun);
		// One finished round with one right answer gives score 1 and first place, shown as 1. in
		// the default weekly period.
		Assert.Contains("txt_sira: 1.\ntxt_donem: BU HAFTA\ntxtad: 1. Ada\ntxtPuan: 1\n", komutlar(oyun, "click backToMainMenu", "click btnLeaderBoard"));
		// A second player; with rows 40 high the list is laid out down the scroll content, which grows to hold it.
		komutlar(oyun, "click openMainMenu", "click resetUserPrefs");
		uyeOl(oyun, "bora@ornek.test");
		tur(oyun);
		komutlar(oyun, "click backToMainMenu", "click btnLeaderBoard");
		((RectTransform)GameObject.Find("lst_item").transform).sizeDelta = new Vector2(300, 40);
		oyun.komut("click getMonthlyResults");
		// Two players finished this month, so there are two rows, at 0 and 0 - 40 = -40, and the
		// content's height is 2 × 40 = 80.
		Assert.Equal(new[] { 0f, -40f }, UnityEngine.Object.FindObjectsOfType<RectTransform>().Where(r => r.name == "lst_item(Clone)").Select(r => r.localPosition.y));
		Assert.Equal(80, ((RectTransform)GameObject.Find("ScrollContent").transform).sizeDelta.y);
	}

	[Fact]
	public void kampanyalar_listelenir()
	{
		using baslangic oyun = new baslangic();
		string ekran = oyun.komut("open kampanyalar");
		Assert.Contains("txt_baslik: Haftanın Şampiyonu", ekran);
		Assert.Contains("txt_baslik: Kelime Ustası", ekran);
	}

	[Fact]
	public void kelime_gecmisi_her_kelimeyi_bir_kez_listeler_suzer_ve_ayrintisini_acar()
	{
		using baslangic oyun = new baslangic();
		uyeOl(oyun, "ada@ornek.test");
		tur(oyun);
		tur(oyun);
		// Two rounds answer the same two words, four answers in all, yet each word is listed once.
		Assert.Equal("== word_history ==\nlst_item(Clone): ABANDON\nlst_item(Clone): BRIEF\n", komutlar(oyun, "click backToMainMenu", "click btnWordHistory"));
		Assert.Equal("== word_history ==\nlst_item(Clone): BRIEF\n", oyun.komut("click textChanged bri"));
		// tap finds the word_button whose child Text reads BRIEF and calls its btn_click.
		string ekran = oyun.komut("tap BRIEF");
		Assert.Contains("txt_translate: kısa\ntxt_synonyms: short,concise,", ekran);
		Assert.Contains("definition: lasting a short time\nexample: a brief visit", ekran);
		Assert.StartsWith("== word_history ==", oyun.komut("click btnBack"));
	}

	[Fact]
	public void sunucuya_ulasilamazsa_ag_hatasi_gosterilir()
	{
		using baslangic oyun = new baslangic();
		// ws reads statics.url on each request, so pointing it at port 1 of the loopback address
		// makes the next login's connection fail and the WWW carry an error.
		statics.url = "http://127.0.0.1:1/";
		Assert.Contains("Text: Ağ / Sunucu hatası", komutlar(oyun, "click changeScene login", "type inputEposta ada@ornek.test", "type inputSifre gizli", "click btnGirisClick"));
	}
}
