/*
 * Handles the sign-in button. It reads inputEposta and inputSifre and refuses empty fields with a
 * dialog. Otherwise it posts both, and on a nonzero result stores the user through
 * statics.saveUserPref and loads GameMenu. A WWW error or a result of 0 only shows a dialog.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MaterialUI;

namespace AssemblyCSharp
{
	public class Login : MonoBehaviour
	{
		/// <summary>
		/// Found in Start; btnGirisClick needs it for every message.
		/// </summary>
		private GameObject gomsg;

		public Login()
		{

		}

		// Use this for initialization
		public void Start()
		{
			gomsg = GameObject.Find("DialogLayer");

		}

		/// <summary>
		/// Reply parsed by JsonUtility; result 0 means err holds the text to show.
		/// </summary>
		public class kullaniciresult
		{
			public int result;
			public string err;
			public string id;
			public string ad;
			public string soyad;
			public string eposta;
			public string sifre;

		}

		public void btnGirisClick()
		{
			GameObject gip = GameObject.Find("inputEposta");
			InputField ips = gip.GetComponent<InputField>();
			GameObject gis = GameObject.Find("inputSifre");
			InputField iss = gis.GetComponent<InputField>();

			string eposta, sifre;

			eposta = ips.text;
			sifre = iss.text;

			// Only exactly empty strings are refused; whitespace passes.
			if (eposta == string.Empty || sifre == string.Empty)
			{
				Debug.Log("Tüm Alanları Doldurun");
				statics.mesajGoster(gomsg, "Hata", "Tüm Alanları Doldurun");
			}
			else
			{
				Debug.Log(eposta);
                
                ws ws = new ws();

                StartCoroutine(ws.postLogin(eposta, sifre, (WWW status) =>
                {
                    if (status.error != null)
                    {
                        Debug.Log("Ağ / Sunucu hatası");
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    }
                    else
                    {
                        kullaniciresult cevap = JsonUtility.FromJson<kullaniciresult>(status.text);

                        if (cevap.result == 0)
                        {

                            Debug.Log(cevap.err);
                            statics.mesajGoster(gomsg, "Hata", cevap.err);

                        }
                        else
                        {
                            // saveUserPref receives sifre but stores only id, ad, soyad and email;
                            // userid is the key startup checks.
                            statics.saveUserPref(cevap.id, cevap.ad, cevap.soyad, cevap.eposta, cevap.sifre);

                            SceneManager.LoadScene("GameMenu");
                        }
                    }
                }));

               
			}
		}
	}
}
