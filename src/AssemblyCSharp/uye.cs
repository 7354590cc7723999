/*
 * Handles the sign-up form. The button handler reads four input fields and two gender toggles, and
 * posts nothing unless every field is filled and at least one toggle is on. On a successful reply
 * it saves the returned user data through statics.saveUserPref and opens GameMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
	public class uye : MonoBehaviour
	{
        GameObject gomsg;
        public uye()
        {
        }

        public void deneme()
        {
           
        }

        // Use this for initialization
        public void Start()
		{
            gomsg = GameObject.Find("DialogLayer");
        }

        public void btnUyeolClick()
        {
            GameObject gObjKadin = GameObject.Find("tgKadin");
            Toggle tKadin = gObjKadin.GetComponent<Toggle>();
            GameObject gObjErkek = GameObject.Find("tgErkek");
            Toggle tErkek = gObjErkek.GetComponent<Toggle>();
            GameObject txtAdObj = GameObject.Find("inpAd");
            GameObject txtSoyadObj = GameObject.Find("inpSoyad");
            GameObject txtmailObj = GameObject.Find("inpEposta");
            GameObject txtSifreObj = GameObject.Find("inpSifre");
            InputField txtAd = txtAdObj.GetComponent<InputField>();
            InputField txtSoyad = txtSoyadObj.GetComponent<InputField>();
            InputField txtEposta = txtmailObj.GetComponent<InputField>();
            InputField txtSifre = txtSifreObj.GetComponent<InputField>();

            string ad = txtAd.text;
            string soyad = txtSoyad.text;
            string eposta = txtEposta.text;
            string sifre = txtSifre.text;
            bool cinsiyet_erkek = tErkek.isOn;
            bool cinsiyet_kadin = tKadin.isOn;

            // The checks are exact comparisons, so a field holding only spaces counts as filled
            // and passes.
            if (ad == string.Empty || soyad == string.Empty || eposta == string.Empty || sifre == string.Empty || (!cinsiyet_erkek && !cinsiyet_kadin))
            {
                statics.mesajGoster(gomsg,"Uyarı","Tüm Alanları Doldurun");
            }
            else
            {
                ws wservice = new ws();
                // The gender code is "1" when the tgErkek toggle is on, otherwise "2"; if both
                // toggles are on, "1" wins.
                string cinsiyet = cinsiyet_erkek ? "1" : "2";
                StartCoroutine(wservice.postSignup(eposta, sifre, ad, soyad, cinsiyet, (status) =>
                {
                    if (status.error != null)
                    {
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                        return;
                    }

                    signupresult tmp = JsonUtility.FromJson<signupresult>(status.text);

                    // On success, the password that gets saved is tmp.sifre from the reply, not
                    // the sifre that was typed.
                    if (tmp.result == 0)
                    {
                        statics.mesajGoster(gomsg, "Hata", tmp.err);
                    }
                    else
                    {
                        statics.saveUserPref(tmp.data, ad, soyad, eposta, tmp.sifre);
                        SceneManager.LoadScene("GameMenu");
                    }
                }));

            }
        }
        
		/// <summary>
		/// Fields match the sign-up reply JSON by name for JsonUtility.FromJson; result 0 means
		/// failure, with err holding the message.
		/// </summary>
		public class signupresult
		{
			public int result;
			public string err;
			public string data;
            public string sifre;
        }
	}
}
