// Stand-in for the game's web server, which statics.url points at and which can't be had here. It serves the calls of
// the game's ws client over HTTP on a loopback address it is given, keeps users, games and subscriptions in memory,
// reads its words and campaigns from veri.json and works out every answer from the request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public class sunucu : IDisposable
	{
		class kullanici
		{
			public string id, eposta, sifre, ad, soyad, cinsiyet;
			public DateTime? abonelikBitis;
		}

		class kelime
		{
			public string _id, word, translated, wordCategory;
			public string[] choices;
			public int[] answers;
			public tanim[] WordsAPIResults;
		}

		class tanim
		{
			public string definition;
			public string[] examples;
		}

		class kampanya
		{
			public string tip, baslik, detay, odul;
			public DateTime baslangic, bitis;
		}

		class veriDosyasi
		{
			public kelime[] kelimeler;
			public kampanya[] kampanyalar;
		}

		class soru
		{
			public string id, verilen;
			public kelime kelime;
			public bool dogru;
		}

		class oyun
		{
			public string id;
			public kullanici oyuncu;
			public List<soru> sorular = new List<soru>();
			public DateTime? bitis;
			public int skor;
		}

		class hata : Exception
		{
			public hata(string mesaj) : base(mesaj) { }
		}

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		const string tarihBicimi = "dd/MM/yyyy HH:mm:ss";

		readonly HttpListener dinleyici = new HttpListener();
		readonly veriDosyasi veri;
		readonly List<kullanici> kullanicilar = new List<kullanici>();
		readonly List<oyun> oyunlar = new List<oyun>();
		int sonId;
		NameValueCollection form;

		/// <param name="adres">Where to listen, like http://127.0.0.1:5000/.</param>
		public sunucu(string adres)
		{
			veri = JsonSerializer.Deserialize<veriDosyasi>(typeof(sunucu).Assembly.GetManifestResourceStream("veri.json"), json);
			dinleyici.Prefixes.Add(adres);
			dinleyici.Start();
			Task.Run(dinle);
		}

		public void Dispose()
		{
			dinleyici.Close();
		}

		async Task dinle()
		{
			while (true)
			{
				HttpListenerContext istek;
				try
				{
					istek = await dinleyici.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				form = HttpUtility.ParseQueryString(new StreamReader(istek.Request.InputStream).ReadToEnd());
				object cevap;
				try
				{
					cevap = isle(istek.Request.Url.AbsolutePath.Trim('/'));
				}
				catch (hata e)
				{
					cevap = new { result = 0, err = e.Message };
				}
				istek.Response.ContentType = "application/json";
				istek.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(cevap, json));
				istek.Response.Close();
			}
		}

		object isle(string yol)
		{
			switch (yol)
			{
				case "postLogin":
				{
					string eposta = alan("eposta"), sifre = alan("sifre");
					kullanici k = kullanicilar.Find(x => x.eposta == eposta && x.sifre == sifre) ?? throw new hata("E-posta veya şifre hatalı");
					return new { result = 1, k.id, k.ad, k.soyad, k.eposta, k.sifre };
				}
				case "postSignup":
				{
					string eposta = alan("eposta");
					if (kullanicilar.Exists(x => x.eposta == eposta)) throw new hata("Bu e-posta adresi zaten kayıtlı");
					kullanici k = new kullanici { id = yeniId(), eposta = eposta, sifre = alan("sifre"), ad = alan("ad"), soyad = alan("soyad"), cinsiyet = alan("cinsiyet") };
					kullanicilar.Add(k);
					return new { result = 1, data = k.id, k.sifre };
				}
				case "checkReceipt":
				{
					alan("platform");
					return new { result = 1, data = oyuncu().abonelikBitis?.ToString(tarihBicimi, CultureInfo.InvariantCulture) ?? "" };
				}
				case "postReceipt":
				{
					kullanici k = oyuncu();
					alan("platform");
					alan("productId");
					if (string.IsNullOrEmpty(form["receipt"])) throw new hata("Satın alma makbuzu yok");
					DateTime simdi = DateTime.Now;
					k.abonelikBitis = (k.abonelikBitis > simdi ? k.abonelikBitis.Value : simdi).AddMonths(1);
					return new { result = 1 };
				}
				case "postNewGame":
				{
					oyun o = new oyun { id = yeniId(), oyuncu = oyuncu() };
					oyunlar.Add(o);
					return new { result = 1, o.id };
				}
				case "postGetQuestions":
				{
					oyun o = oyunu();
					List<soru> yeniler = Enumerable.Range(o.sorular.Count, 5).Select(i => new soru { id = yeniId(), kelime = veri.kelimeler[i % veri.kelimeler.Length] }).ToList();
					o.sorular.AddRange(yeniler);
					return new { result = 1, data = yeniler.Select(s => new { s.id, s.kelime.word, s.kelime.wordCategory, s.kelime.choices, answers = harfler(s.kelime), answersstr = dogrular(s.kelime) }) };
				}
				case "postAnswerQuestion":
				{
					oyun o = oyunu();
					string qid = alan("qid");
					soru s = o.sorular.Find(x => x.id == qid) ?? throw new hata("Soru bulunamadı");
					s.verilen = form["secenekler"] ?? throw new hata("Eksik bilgi: secenekler");
					s.dogru = s.verilen.Split(',', StringSplitOptions.RemoveEmptyEntries).ToHashSet().SetEquals(harfler(s.kelime));
					return new { result = 1, s.id };
				}
				case "postEndGame":
				{
					oyun o = oyunu();
					o.bitis = DateTime.Now;
					o.skor = o.sorular.Count(x => x.dogru);
					return new { result = 1 };
				}
				case "postGetRoomResults":
					return new { result = 1, data = satirlar(oyunu()) };
				case "postGetUserWordHistory":
				{
					kullanici k = oyuncu();
					return new { result = 1, data = oyunlar.Where(x => x.oyuncu == k).SelectMany(satirlar) };
				}
				case "postGetWordResults":
				{
					string kelimeid = alan("kelimeid");
					return new { result = 1, data = veri.kelimeler.FirstOrDefault(x => x._id == kelimeid) ?? throw new hata("Kelime bulunamadı") };
				}
				case "postGetLeaderBoard":
				{
					kullanici k = oyuncu();
					DateTime bugun = DateTime.Today;
					DateTime baslangic = alan("donem") switch
					{
						"W" => bugun.AddDays(-(((int)bugun.DayOfWeek + 6) % 7)),
						"M" => new DateTime(bugun.Year, bugun.Month, 1),
						"Y" => new DateTime(bugun.Year, 1, 1),
						_ => throw new hata("Bilinmeyen dönem")
					};
					var liste = oyunlar.Where(x => x.bitis >= baslangic).GroupBy(x => x.oyuncu)
						.Select(g => new { g.Key.id, g.Key.ad, maxValue = g.Max(x => x.skor) }).OrderByDescending(x => x.maxValue).ToList();
					return new { result = 1, data = liste.Select(x => new { x.id, x.ad, maxValue = x.maxValue.ToString() }), indx = liste.FindIndex(x => x.id == k.id) };
				}
				case "postGetKampanyalar":
				{
					string tip = alan("tip");
					return new
					{
						result = 1,
						data = veri.kampanyalar.Where(x => x.tip == tip && x.bitis > DateTime.Now).Select(x => new
						{
							x.baslik, x.detay, x.odul,
							baslamaTarihistr = x.baslangic.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
							bitisTarihistr = x.bitis.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)
						})
					};
				}
				default:
					throw new hata("Bilinmeyen istek: " + yol);
			}
		}

		string alan(string ad)
		{
			string deger = form[ad];
			return string.IsNullOrEmpty(deger) ? throw new hata("Eksik bilgi: " + ad) : deger;
		}

		kullanici oyuncu()
		{
			string id = alan("userid");
			return kullanicilar.Find(x => x.id == id) ?? throw new hata("Kullanıcı bulunamadı");
		}

		oyun oyunu()
		{
			kullanici k = oyuncu();
			string id = alan("oyunid");
			return oyunlar.Find(x => x.id == id && x.oyuncu == k) ?? throw new hata("Oyun bulunamadı");
		}

		string yeniId()
		{
			return (++sonId).ToString();
		}

		static string[] harfler(kelime k)
		{
			return k.answers.Select(i => ((char)('A' + i)).ToString()).ToArray();
		}

		static string[] dogrular(kelime k)
		{
			return k.answers.Select(i => k.choices[i]).ToArray();
		}

		static IEnumerable<object> satirlar(oyun o)
		{
			return o.sorular.Where(s => s.verilen != null).Select(s => new
			{
				isCorrect = s.dogru,
				answers = s.verilen.Split(',', StringSplitOptions.RemoveEmptyEntries),
				wordid = s.kelime._id,
				word = new { s.kelime._id, s.kelime.word, s.kelime.wordCategory, s.kelime.choices, answers = harfler(s.kelime), answersstr = dogrular(s.kelime) }
			});
		}
	}
}
