/*
 * Shows the weekly leaderboard when the scene opens, and the monthly or yearly one on request, all
 * through one path. Each requests the board by period code W, M or Y and shows a dialog on a WWW
 * error. When result is 0 it shows err and returns to GameMenu; otherwise it rebuilds the list
 * under a period heading. addDatatoList destroys the previous rows in liste, writes txt_sira and
 * stacks one row per entry.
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
	public class res_leaderboards
	{
		public int result;
		public string err;
		public res_leaderboard[] data;
		/// <summary>
		/// Zero-based position shown in txt_sira; a negative value shows Sonuç Yok.
		/// </summary>
		public int indx;
	}

	[Serializable]
	public class res_leaderboard
	{
		public string id;
		public string ad;
		public string maxValue;
	}

	public class leaderboard : MonoBehaviour
	{
		private ArrayList liste;
		private GameObject gomsg;

		// Use this for initialization
		void Start()
		{
			gomsg = GameObject.Find("DialogLayer");

			getWeeklyResults();
			liste = new ArrayList();
		}

		// Update is called once per frame
		void Update()
		{

		}

		public void getWeeklyResults()
		{
            ws ws = new ws();
			// The weekly, monthly and yearly methods differ only in the period code and the
			// heading text.
			StartCoroutine(ws.postGetLeaderBoard("W", (WWW cevap) => {
                if (cevap.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }
                res_leaderboards lb = JsonUtility.FromJson<res_leaderboards>(cevap.text);
                if (lb.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", lb.err);
                    SceneManager.LoadScene("GameMenu");
                    return;
                }

                addDatatoList(lb, "BU HAFTA");
            }));
		}

		public void getMonthlyResults()
		{
            ws ws = new ws();
            StartCoroutine(ws.postGetLeaderBoard("M", (WWW cevap) =>
            {
                if (cevap.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }
                res_leaderboards lb = JsonUtility.FromJson<res_leaderboards>(cevap.text);
                if (lb.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", lb.err);
                    SceneManager.LoadScene("GameMenu");
                    return;
                }
                addDatatoList(lb, "BU AY");
            }));
        }

		public void getYearlyResults()
		{
            ws ws = new ws();
            StartCoroutine(ws.postGetLeaderBoard("Y", (WWW cevap) => {
                if (cevap.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }
                res_leaderboards lb = JsonUtility.FromJson<res_leaderboards>(cevap.text);
                if (lb.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", lb.err);
                    SceneManager.LoadScene("GameMenu");
                    return;
                }
                addDatatoList(lb, "BU YIL");
            }));
        }

		public void addDatatoList(res_leaderboards lb, String donem)
		{
            GameObject content = GameObject.Find("ScrollContent");
			foreach (GameObject go in liste)
			{
				GameObject.Destroy(go);
			}
			// Clearing after Destroy keeps liste holding only the rows of the current period.
			liste.Clear();
			GameObject item = GameObject.Find("lst_item");

			GameObject sira = GameObject.Find("txt_sira");
			Text txt_sira = sira.GetComponent<Text>();

			GameObject td = GameObject.Find("txt_donem");
			Text txt_donem = td.GetComponent<Text>();
            txt_donem.text = donem;

			// indx is zero-based: -1 shows Sonuç Yok, 0 shows 1. and 4 shows 5.
			txt_sira.text = lb.indx < 0 ? "Sonuç Yok" : (lb.indx + 1) + ".";

			float height = 0;
			int i = 0;
			foreach (res_leaderboard t in lb.data)
			{
				GameObject go = Instantiate(item);
				Transform adtf = go.transform.Find("txtad");
				Text txt_ad = adtf.GetComponent<Text>();

				Transform puantf = go.transform.Find("txtPuan");
				Text txt_puan = puantf.GetComponent<Text>();

                

                RectTransform gorect = go.GetComponentInChildren<RectTransform>();
                // Labels number entries from 1 in the order data arrives.
                txt_ad.text = (i + 1) + ". " + t.ad;
                txt_puan.text = t.maxValue;

				// Rows stack downward: with 60-unit rows, i 2 sits at -120 and height totals 180
				// after three rows. localPosition places them relative to ScrollContent.
				float posY = i == 0 ? 0 : (gorect.rect.height * i) * -1;
				height = height + gorect.rect.height;
				go.transform.SetParent(content.transform, false);
				go.transform.localPosition = new Vector3(0, posY, 0);
				liste.Add(go);
				i++;
			}
			// This is ScrollContent's own RectTransform, resized to the summed height so the
			// scroll range fits the rows.
			RectTransform tf = content.GetComponentInChildren<RectTransform>();
			tf.sizeDelta = new Vector2(tf.rect.width, height);
		}

		public void openMainMenu()
		{
			SceneManager.LoadScene("GameMenu");
		}
	}
}
