/*
 * Requests the campaign list for code K when the scene starts and builds a scrolling list from the
 * reply. Start creates liste before the request. addKampanyaToList destroys the rows held in
 * liste, then places one copy of lst_item per campaign under ScrollContent.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	[Serializable]
	public class cls_kampanyalar_result
	{
		public int result;
		public string err;
		public cls_kampanyalar[] data;
	}

	/// <summary>
	/// Only baslik, odul and the two date strings are shown; the DateTime fields and detay are not
	/// read here.
	/// </summary>
	[Serializable]
	public class cls_kampanyalar
	{
		public string baslamaTarihistr;
		public string bitisTarihistr;
		public DateTime baslangicTarihi;
		public DateTime bitisTarihi;
		public string baslik;
		public string detay;
		public string odul;
	}

	public class kampanyalar : MonoBehaviour
	{
		private GameObject gomsg;
		/// <summary>
		/// Rows created by addKampanyaToList, kept so that a later rebuild can destroy them.
		/// </summary>
		private ArrayList liste;

		// Use this for initialization
		void Start()
		{
			gomsg = GameObject.Find("DialogLayer");

			liste = new ArrayList();
			getAktifKampanyalar();
		}

		// Update is called once per frame
		void Update()
		{

		}

		public void getAktifKampanyalar()
		{
            ws ws = new ws();
            StartCoroutine(ws.postGetKampanyalar("K", (WWW status) =>
            {
                if (status.error != null)
                {
                    Debug.Log("Ağ / Sunucu hatası");
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                }
                else
                {
                    cls_kampanyalar_result cevap = JsonUtility.FromJson<cls_kampanyalar_result>(status.text);

                    if (cevap.result == 0)
                    {
                        Debug.Log("Aman ne bileyim :)" + cevap.err);
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası " + cevap.err);
                    }
                    else
                    {
                        addKampanyaToList(cevap.data);
                    }
                }
            }));
        }

		public void addKampanyaToList(cls_kampanyalar[] data)
		{

			// Destroy removes the old rows only at the end of the frame, after the new ones have
			// been added.
			foreach (GameObject go in liste)
			{
				GameObject.Destroy(go);
			}

			GameObject content = GameObject.Find("ScrollContent");
			GameObject item = GameObject.Find("lst_item");

			int i = 0;
			foreach (cls_kampanyalar row in data)
			{
				// Each copy needs children named txt_baslik, txt_odul, txt_bastar and txt_bittar.
				// Find returns null for a missing child, and the GetComponentInChildren call after
				// it then throws.
				GameObject go = Instantiate(item);

				RectTransform gorect = go.GetComponentInChildren<RectTransform>();

				Transform tf_baslik = go.transform.Find("txt_baslik");
				Text txt_baslik = tf_baslik.GetComponentInChildren<Text>();

				Transform tf_odul = go.transform.Find("txt_odul");
				Text txt_odul = tf_odul.GetComponentInChildren<Text>();

				Transform tf_btar = go.transform.Find("txt_bastar");
				Text txt_btar = tf_btar.GetComponentInChildren<Text>();

				Transform tf_bittar = go.transform.Find("txt_bittar");
				Text txt_bittar = tf_bittar.GetComponentInChildren<Text>();


				txt_baslik.text = row.baslik;
				txt_odul.text = row.odul;
				txt_btar.text = row.baslamaTarihistr;
				txt_bittar.text = row.bitisTarihistr;

				// Rows stack downward by the template height: with 100-unit rows, row 0 sits at 0,
				// row 1 at -100 and row 3 at -300.
				float posY = i == 0 ? 0 : (gorect.rect.height * i) * -1;

				go.transform.SetParent(content.transform, false);
				go.transform.position = new Vector3(0, posY, 0);
				liste.Add(go);
				i++;
			}
		}


		public void btnBack()
		{
			SceneManager.LoadScene("GameMenu");
		}
	}
}
