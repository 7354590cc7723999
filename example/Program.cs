// The start: does the Unity engine's part for the game's scripts and no more. It starts the game's server stand-in
// on 127.0.0.1, puts each scene's script on a new object when the scene loads, runs the frames and turns commands
// from standard input into the player's clicks, typing and purchases, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AssemblyCSharp;
using GameServer;
using MaterialUI;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class baslangic : IDisposable
{
	static readonly Dictionary<string, Type> sahneler = new Dictionary<string, Type>
	{
		["startup"] = typeof(startup), ["MainMenu"] = typeof(mainMenu), ["login"] = typeof(Login), ["uye"] = typeof(uye),
		["GameMenu"] = typeof(GameMenu), ["timetrial"] = typeof(ttrial), ["gameSummary"] = typeof(game_summary),
		["activate"] = typeof(activate), ["leaderboard"] = typeof(leaderboard), ["kampanyalar"] = typeof(kampanyalar),
		["word_history"] = typeof(word_history), ["word_detail"] = typeof(word_detail),
	};

	readonly sunucu sunucu;
	GameObject betik;

	public baslangic()
	{
		TcpListener bosPort = new TcpListener(IPAddress.Loopback, 0);
		bosPort.Start();
		statics.url = "http://127.0.0.1:" + ((IPEndPoint)bosPort.LocalEndpoint).Port + "/";
		bosPort.Stop();
		sunucu = new sunucu(statics.url);
		SceneManager.sceneLoaded += sahneYuklendi;
		SceneManager.LoadScene("startup");
		dongu.kare();
		// The splash animation's event.
		betik.SendMessage("startup_checks", "");
		bekle();
	}

	public void Dispose()
	{
		SceneManager.sceneLoaded -= sahneYuklendi;
		sunucu.Dispose();
	}

	void sahneYuklendi(Scene sahne, LoadSceneMode mod)
	{
		betik = new GameObject(sahne.name);
		if (sahneler.TryGetValue(sahne.name, out Type tip)) betik.AddComponent(tip);
	}

	/// <summary>
	/// Carries out one command line and returns the screen that follows.
	/// </summary>
	public string komut(string satir)
	{
		string[] p = satir.Split(' ', 2);
		string arguman = p.Length > 1 ? p[1] : "";
		string[] a = arguman.Split(' ', 2);
		string deger = a.Length > 1 ? a[1] : null;
		switch (p[0])
		{
			case "click":
				betik.SendMessage(a[0], deger);
				break;
			case "type":
				GameObject.Find(a[0]).GetComponent<InputField>().text = deger ?? "";
				break;
			case "toggle":
				GameObject.Find(a[0]).GetComponent<Toggle>().isOn = deger == "on";
				break;
			case "tap":
				GameObject.FindObjectsOfType<word_button>().FirstOrDefault(b => b.GetComponentInChildren<Text>().text == arguman)?.btn_click();
				break;
			case "buy":
				activate abonelik = betik.GetComponents<activate>().FirstOrDefault();
				betik.SendMessage("satinAl");
				if (abonelik != null)
				{
					ConfigurationBuilder urunler = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).AddProduct(a[0], ProductType.Subscription);
					UnityPurchasing.Initialize(new iapDugmesi { urun = a[0], ekran = abonelik }, urunler);
				}
				break;
			case "wait":
				for (int i = (int)Math.Round(double.Parse(a[0], CultureInfo.InvariantCulture) / 0.02); i > 0; i--) dongu.kare();
				break;
			case "open":
				SceneManager.LoadScene(a[0]);
				break;
			default:
				return "komutlar: click METHOD [ARG], type OBJECT TEXT, toggle OBJECT on|off, tap TEXT, buy PRODUCTID, wait SECONDS, open SCENE, quit\n";
		}
		bekle();
		return ekran();
	}

	void bekle()
	{
		for (int i = 0; i < 1000 && dongu.mesgul; i++) dongu.kare();
	}

	public string ekran()
	{
		StringBuilder s = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
		foreach (Component c in GameObject.FindObjectsOfType<Component>())
		{
			string yazi = c is Text t ? t.text : (c as TextMeshProUGUI)?.text;
			if (!string.IsNullOrEmpty(yazi)) s.Append(c.name + ": " + yazi + "\n");
			if (c is DialogBoxConfig d && d.isOpen) s.Append("dialog " + c.name + "\n");
		}
		return s.ToString();
	}

	static void Main()
	{
		using baslangic oyun = new baslangic();
		Console.Write(oyun.ekran());
		for (string satir; (satir = Console.ReadLine()) != null && satir.Trim() != "quit";)
		{
			Console.Write(oyun.komut(satir.Trim()));
		}
	}
}

/// <summary>
/// The in-app purchase button of the activate screen (Unity IAP's codeless button): it buys its product through the
/// store and hands the store's answer to the screen.
/// </summary>
class iapDugmesi : IStoreListener
{
	public string urun;
	public activate ekran;

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) => controller.InitiatePurchase(urun);
	public void OnInitializeFailed(InitializationFailureReason error) { }
	public void OnPurchaseFailed(Product i, PurchaseFailureReason p) => ekran.satinAlmaBasarisiz(i, p);

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		ekran.satinAlmaBasarili(e.purchasedProduct);
		return PurchaseProcessingResult.Complete;
	}
}
