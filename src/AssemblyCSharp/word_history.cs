/*
 * Lists the words from the user's history. Start requests the history, keeps the raw results in
 * rrdata, and builds one row per distinct word id under ScrollContent from the lst_item template.
 * textChanged refilters rrdata and rebuilds the rows. Each row's word_button carries the word id,
 * so clicking a row opens word_detail, and because Start sets statics.sonekran, that page's back
 * button returns here.
 */
using System;
using System.Net.Security;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using ZXing;

namespace AssemblyCSharp
{
    public class tmp_word
    {
        public string id;
        public string kelime;
    }

    public class word_history : MonoBehaviour
    {
        GameObject gomsg;
        /// <summary>
        /// Holds the full unfiltered history, so each search filters the whole set rather than the
        /// previous result.
        /// </summary>
        roomResult[] rrdata;
        tmp_word[] tmpliste;
        /// <summary>
        /// Holds the rows created by the last addWordsToList call, which are destroyed at the start
        /// of the next call.
        /// </summary>
        ArrayList liste;
        
        public word_history()
        {
        
        }

        void Start()
        {
            liste = new ArrayList();
            gomsg = GameObject.Find("DialogLayer");
            this.getWordHistory();
            statics.sonekran = "word_history";
        }

        void Update()
        {

        }

        public void textChanged(string s)
        {
            Debug.Log(s);
            // Matching is against the upper-cased input, so stored words must be upper case to
            // match. Until the history has loaded there is nothing to filter.
            if (rrdata == null) return;
            // Example: typing "ca" keeps results whose word contains "CA", such as CAT.
            roomResult[] deneme = rrdata.Where(x => x.word.word.Contains(s.ToUpper())).ToArray();
            this.addWordsToList(deneme);
        }

        public void getWordHistory()
        {
            ws wservice = new ws();
            StartCoroutine(wservice.postGetUserWordHistory((status) =>
            {
                if (status.error != null)
                {
                    Debug.Log("Ağ / Sunucu hatası");
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }

                roomResults tmp = JsonUtility.FromJson<roomResults>(status.text);
                if (tmp.result == 0)
                {
                    Debug.Log("Aman ne bileyim :)" + tmp.err);
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası " + tmp.err);
                }
                else
                {
                    rrdata = tmp.data;

                    this.addWordsToList(tmp.data);
                }
            }));
        }

        public void addWordsToList(roomResult[] data)
        {
            foreach (UnityEngine.Object child in liste)
            {
                Destroy(child);
            }

            GameObject gScrollContent = GameObject.Find("ScrollContent");
            GameObject line = GameObject.Find("lst_item");
            
            int count = 0;

            // Results with the same word._id collapse into one row whose text is the first entry's
            // word; three results for one id make a single row.
            var grupluKelimeler = data.GroupBy(t => t.word._id, t => t.word, (key, g) => new tmp_word { id = key, kelime = g.FirstOrDefault().word});
            foreach(tmp_word gk in grupluKelimeler)
            {
                GameObject lineToAdd = Instantiate(line);
                RectTransform r = lineToAdd.GetComponentInChildren<RectTransform>();
                Text text = lineToAdd.GetComponentInChildren<Text>();
                lineToAdd.GetComponent<word_button>().wordid = gk.id;
                text.text = gk.kelime;

                // Rows stack downward from y 0 in world space: with 30-unit rows, the third row
                // sits at y -60.
                float height = count == 0 ? 0f : r.rect.height * count * -1;

                lineToAdd.transform.SetParent(gScrollContent.transform, false);
                lineToAdd.transform.position = new Vector3(0, height, 0);

                // The row is tracked so the next call can remove it before adding new rows.
                liste.Add(lineToAdd);
                count++;
            }
           
        }

        public void btnBack()
        {
            SceneManager.LoadScene("GameMenu");
        }

    }
}
