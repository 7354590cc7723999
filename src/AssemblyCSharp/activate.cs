/*
 * Holds two scene scripts. The activate scene asks for the receipt status on load and writes a
 * status sentence. The game summary scene requests the current room's results, builds a scrolling
 * word list and counts the correct answers. Both follow one pattern: a callback handed to a
 * coroutine checks the WWW error, parses JSON with JsonUtility, treats result 0 as failure and
 * only then touches the scene. The serializable classes between them mirror the room results JSON.
 */
using System;
using MaterialUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class activate : MonoBehaviour
	{
		private GameObject waitpanel;
		private GameObject gomsg;

		// Use this for initialization
		void Start()
		{
			gomsg = GameObject.Find("DialogLayer");

			waitpanel = GameObject.Find("wait_panel");
			// check is called last because it uses waitpanel at once and gomsg inside its
			// callback.
			check();
		}

		public void openwaitscreen()
		{
			waitpanel.transform.position = new Vector3(0f, 0f, 0f);

		}

		public void closewaitscreen()
		{
			waitpanel.transform.position = new Vector3(655f, 0f, 0f);
		}

		// Update is called once per frame
		void Update()
		{

		}


		/// <summary>
		/// Writes txt_durum from cr.durum. A value of -1 shows the expiry time as passed, 0 shows
		/// the subscription prompt and 1 shows the time until which play is allowed. Any other
		/// value leaves the text unchanged.
		/// </summary>
		public void receiptChecking(check_return cr)
		{
			GameObject go = GameObject.Find("txt_durum");
			Text durum = go.GetComponent<Text>();
			switch (cr.durum)
			{
				case -1:
					// Uses the same pattern that check parses with.
					durum.text = "Kullanım süreniz " + cr.date.ToString("dd/MM/yyyy HH:mm:ss") + " tarihinde doldu, yeniden oynayabilmek için Satın Al düğmesini kullanabilirsiniz.";
					break;
				case 0:
					durum.text = "Word Up Game oynayabilmek için Abone olmalısınız. Unutmayın oyunu 3 gün ücretsiz denedikten sonra ücretlendirileceksiniz :)  Hemen, Abone Ol düğmesine basın, yarışa başlayın.";
					break;
				case 1:
					durum.text = cr.date.ToString("dd/MM/yyyy HH:mm:ss") + " tarihine kadar Word Up Game oynayabilirsiniz.";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs the same receipt query as the game menu's check. Instead of loading a scene, it
		/// hands the outcome to receiptChecking, so the user stays on this screen.
		/// </summary>
		public void check()
		{
			openwaitscreen();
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

                closewaitscreen();
                if (status.error != null)
                {

                    Debug.Log("Ağ / Sunucu hatası");
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                }
                else
                {

                    checkresult cevap = JsonUtility.FromJson<checkresult>(status.text);

                    // A result of 0 only shows err in the dialog, and txt_durum keeps its previous
                    // text.
                    if (cevap.result == 0)
                    {
                        Debug.Log("Aman ne bileyim :)" + cevap.err);
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası " + cevap.err);
                    }
                    else
                    {

                        // A missing or empty data string yields durum 0, the no-subscription case,
                        // stamped with the current time.
                        if (cevap.data != null && cevap.data != String.Empty)
                        {
                            //format it according to your custom date/time string
                            DateTime expiryDate = DateTime.ParseExact(cevap.data, "dd/MM/yyyy HH:mm:ss", null);

                            // ParseExact throws FormatException on any other layout. An expiry
                            // earlier than now gives -1 and one at or after now gives 1; both
                            // carry the parsed time for display.
                            DateTime nowDate = DateTime.Now;
                            //if date is less than now, entry is expired
                            if (expiryDate < nowDate)
                            {
                                check_return cr = new check_return();
                                cr.durum = -1;
                                cr.date = expiryDate;
                                receiptChecking(cr);
                            }
                            else
                            {
                                //is valids
                                check_return cr = new check_return();
                                cr.durum = 1;
                                cr.date = expiryDate;
                                receiptChecking(cr);
                            }
                        }
                        else {
                            check_return cr = new check_return();
                            cr.durum = 0;
                            cr.date = DateTime.Now;
                            receiptChecking(cr);

                        }
                    }
                }
            }));
        }

		public void back()
		{
			SceneManager.LoadScene("GameMenu");
		}

		/// <summary>
		/// Shows the wait panel, then creates an IAP instance whose constructor starts Unity IAP
		/// initialization with itself as the listener.
		/// </summary>
		public void satinAl()
		{

			openwaitscreen();
            IAP IAP = new IAP();

		}

		/// <summary>
		/// A null product is ignored. Otherwise the receipt and product id are posted with the
		/// platform name and two empty strings, and a reply with a nonzero result returns to
		/// GameMenu.
		/// </summary>
		public void satinAlmaBasarili(Product p)
		{
			if (p != null)
			{
				Debug.Log("Satınalma Tamamlandı 1 ay hesaba ekle");

                ws ws = new ws();
                String platform = string.Empty;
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
                StartCoroutine(ws.postReceipt(platform, p.receipt, p.definition.id, "", "", (WWW status) => {

                    closewaitscreen();
                    if (status.error != null)
                    {

                        Debug.Log("Ağ / Sunucu hatası");
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    }
                    else
                    {

                        // Only result and err of the parsed reply are read.
                        cls_kampanyalar_result cevap = JsonUtility.FromJson<cls_kampanyalar_result>(status.text);

                        if (cevap.result == 0)
                        {
                            Debug.Log("Aman ne bileyim :)" + cevap.err);
                            statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası " + cevap.err);
                        }
                        else
                        {
                            Debug.Log("Satın alma başarılı");
                            SceneManager.LoadScene("GameMenu");

                        }
                    }

                }));
            }
		}
		/// <summary>
		/// For a non-null product, the failure reason is logged and shown in the dialog; a null
		/// product is ignored.
		/// </summary>
		public void satinAlmaBasarisiz(Product p, PurchaseFailureReason reason)
		{
			if (p != null)
			{
				Debug.Log("Satınalma hatası " + reason.ToString());
				statics.mesajGoster(gomsg, "Hata", "Satınalma hatası " + reason.ToString());
			}
		}
	}

	/// <summary>
	/// Room results reply: result 0 means failure with err set, otherwise each data entry becomes
	/// one row in game_summary.
	/// </summary>
	[Serializable]
	public class roomResults
	{
		public int result;
		public string err;
		public roomResult[] data;
	}

	/// <summary>
	/// isCorrect picks which list template game_summary copies, and word._id goes to the row's
	/// word_button.
	/// </summary>
	[Serializable]
	public class roomResult
	{
		public bool isCorrect;
		public string[] answers;
		public string wordid;
		public question word;
		public string[] choices;
	}

	/// <summary>
	/// Nested word record; game_summary reads only _id and word.
	/// </summary>
	[Serializable]
	public class question
	{
		public string _id;
		public string word;
		public string wordCategory;
		public string[] choices;
		public string[] answers;
		public string[] answersstr;
	}

	/// <summary>
	/// Builds the summary scene once the results for statics.aktif_oyun_id arrive; on failure it
	/// only logs, leaving the list empty.
	/// </summary>
	public class game_summary : MonoBehaviour
	{

		// Use this for initialization
		void Start()
		{
			statics.sonekran = "gameSummary";

            ws ws = new ws();

            StartCoroutine(ws.postGetRoomResults(statics.aktif_oyun_id, (WWW status) =>
            {
                if (status.error != null)
                {
                    Debug.Log("Ağ / Sunucu hatası");
                    return;
                }

                roomResults cevap = JsonUtility.FromJson<roomResults>(status.text);

                if (cevap.result == 0)
                {
                    Debug.Log("Aman ne bileyim :)" + cevap.err);
                    return;
                }

                // list_item and list_item_y serve as templates copied once per row, with
                // list_item_y used for correct answers.
                GameObject content = GameObject.Find("Content");
                GameObject item = GameObject.Find("list_item");

                GameObject item_y = GameObject.Find("list_item_y");

                GameObject go_scrollbar = GameObject.Find("Scrollbar");
                Scrollbar scrollbar = go_scrollbar.GetComponent<Scrollbar>();

                // GetComponentInChildren checks Content itself first, so this is Content's own
                // RectTransform, resized after the loop.
                RectTransform tf = content.GetComponentInChildren<RectTransform>();
                float height = 0;
                int i = 0;
                int dsayisi = 0;
                int ysayisi = 0;
                foreach (roomResult r in cevap.data)
                {
                    GameObject go;

                    if (r.isCorrect)
                    {
                        go = Instantiate(item_y);
                    }
                    else
                    {
                        go = Instantiate(item);
                    }
                    go.GetComponent<word_button>().wordid = r.word._id;
                    RectTransform gorect = go.GetComponentInChildren<RectTransform>();
                    Text t = go.GetComponentInChildren<Text>();

                    Image img = go.GetComponentInChildren<Image>();

                    t.text = r.word.word;

                    if (r.isCorrect)
                    {
                        dsayisi++;
                    }
                    else {
                        ysayisi++;
                    }

                    // Rows stack downward by their own height. With 80-unit rows, row 0 sits at 0,
                    // row 1 at -80 and row 2 at -160, and height reaches 240 after three rows.
                    float posY = i == 0 ? 0 : (gorect.rect.height * i) * -1;
                    height = height + gorect.rect.height;

                    // Passing false keeps local values; the next line then sets a world position.
                    go.transform.SetParent(content.transform, false);
                    go.transform.position = new Vector3(0, posY, 0);
                    i++;
                }

                GameObject dsayisigo = GameObject.Find("dogruSayisi");
                Text dsayisit = dsayisigo.GetComponent<Text>();
                dsayisit.text = dsayisi.ToString();

                GameObject sgo = GameObject.Find("saniye");
                Text saniye = sgo.GetComponent<Text>();
                // The time comes from statics.oyun_suresi, which starts at 60, not from this
                // reply.
                saniye.text = statics.oyun_suresi.ToString() + " saniyede";

                // Content is resized to the summed row height, and the scrollbar is set to its
                // maximum value of 1.
                tf.sizeDelta = new Vector2(tf.rect.width, height);
                scrollbar.value = 1;
            }));
        }

		public void backToMainMenu()
		{
			SceneManager.LoadScene("GameMenu");
		}

		// Update is called once per frame
		void Update()
		{

		}
	}
}
