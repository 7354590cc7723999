/*
 * Runs the game menu scene. Help buttons put fixed text into the shared dialog, and navigation
 * buttons load other scenes. The single-player button shows the wait panel, waits two seconds,
 * then asks for the receipt status and picks the next scene from the reply. Start must run before
 * any handler, because the dialog and the wait panel are both looked up there by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using MaterialUI;
using System;

namespace AssemblyCSharp
{
	public class GameMenu : MonoBehaviour
	{
		/// <summary>
		/// Dialog layer found in Start and passed to statics.mesajGoster for every help and error
		/// message; it stays null until Start has run.
		/// </summary>
		private GameObject gomsg;
		private GameObject mainpanel;
		/// <summary>
		/// Shown by moving it to the origin and hidden by moving it back to x 655.
		/// </summary>
		private GameObject waitpanel;
		private GameObject wpanel_tmp;
		// Use this for initialization
		void Start()
		{
			gomsg = GameObject.Find("DialogLayer");

			waitpanel = GameObject.Find("wait_panel");


		}

		public void resetUserPrefs()
		{
			statics.resetUserPrefs();
			SceneManager.LoadScene("MainMenu");
		}



		public void hlp_singlePlayer()
		{
			statics.mesajGoster(gomsg, "Bilgi", "Verilen süreden en fazla eş anlamlı kelimeyi sen  eşleştir. Unutma! Birden fazla seçenek doğru olabilir. Bir tanesini bile kaçırırsan, o soruyu doğru kabul etmeyeceğiz.");
		}
		public void hlp_puanDurumu()
		{
			statics.mesajGoster(gomsg, "Bilgi", "Bak bakalım rakiplerin ne durumda.Unutma! En hızlıyı arıyoruz.");
		}
		public void hlp_word_history()
		{
			statics.mesajGoster(gomsg, "Bilgi", "Oyunda karşılaştığın kelimeleri bu bölümde bulabilirsin.");
		}
		public void hlp_yarisma()
		{
			statics.mesajGoster(gomsg, "Bilgi", "Ödüllü yarışmaları buradan takip et.");
		}

		/// <summary>
		/// The wait panel goes up first so the two-second delay in bekle and the receipt query both
		/// run behind it; check hides it again when the reply arrives.
		/// </summary>
		public void singlePlayer()
		{
			openwaitscreen();
			StartCoroutine(bekle());

		}

		public void btnLeaderBoard()
		{
			SceneManager.LoadScene("leaderboard");
		}
		public void btnWordHistory()
		{
			SceneManager.LoadScene("word_history");
		}
		public void btnKampanyalar()
		{
			SceneManager.LoadScene("kampanyalar");
		}
		public void satinAl()
		{
			SceneManager.LoadScene("activate");
		}

		public void openwaitscreen()
		{
			waitpanel.transform.position = new Vector3(0f, 0f, 0f);

		}
		public void closewaitscreen()
		{
			waitpanel.transform.position = new Vector3(655f, 0f, 0f);
		}

		/// <summary>
		/// Android maps to android, while iPhone and every other platform map to apple.
		/// </summary>
		public void check()
		{
            ws ws = new ws();
            string platform = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    platform = "android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platform = "apple";
                    break;
                default:
                    platform = "apple";
                    break;
            }

            StartCoroutine(ws.checkReceipt(platform, (WWW status) => {

                // The panel is hidden before any branch, so it closes on errors as well as on
                // success.
                closewaitscreen();
                if (status.error != null)
                {

                    Debug.Log("Ağ / Sunucu hatası");
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                }
                else
                {

                    checkresult cevap = JsonUtility.FromJson<checkresult>(status.text);

                    // A result of 0 marks failure; err is appended to the dialog text and no scene
                    // is loaded, so the user stays on the menu.
                    if (cevap.result == 0)
                    {
                        Debug.Log("Aman ne bileyim :)" + cevap.err);
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası " + cevap.err);
                    }
                    else
                    {

                        // A missing or empty data string means there is no expiry date, which
                        // leads to the activate scene in the else branch.
                        if (cevap.data != null && cevap.data != String.Empty)
                        {
                            //format it according to your custom date/time string
                            DateTime expiryDate = DateTime.ParseExact(cevap.data, "dd/MM/yyyy HH:mm:ss", null);

                            // ParseExact throws FormatException unless data matches dd/MM/yyyy
                            // HH:mm:ss exactly, and the null provider means the current culture is
                            // used. Only an expiry strictly earlier than local now counts as
                            // expired, so an expiry equal to now still opens timetrial.
                            DateTime nowDate = DateTime.Now;
                            //if date is less than now, entry is expired
                            if (expiryDate < nowDate)
                            {
                                check_return cr = new check_return();
                                cr.durum = -1;
                                cr.date = expiryDate;
                                SceneManager.LoadScene("activate");
                            }
                            else
                            {
                                //is valids
                                check_return cr = new check_return();
                                cr.durum = 1;
                                cr.date = expiryDate;
                                SceneManager.LoadScene("timetrial");
                            }
                        }
                        else
                        {
                            check_return cr = new check_return();
                            cr.durum = 0;
                            cr.date = DateTime.Now;
                            SceneManager.LoadScene("activate");

                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Must be started with StartCoroutine, as singlePlayer does; WaitForSeconds counts scaled
        /// game time before check runs.
        /// </summary>
        public IEnumerator bekle()
        {
            Debug.Log(Time.time);
            yield return new WaitForSeconds(2f);
            check();
        }
    }
}
