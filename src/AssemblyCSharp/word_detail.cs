/*
 * Shows details for the word whose id is in statics.aktif_kelime_id. Start requests the word,
 * parses the reply into result_word_detail, and fills the word, translation, synonyms and
 * part-of-speech texts. Each WordsAPI definition becomes a copy of the extra_def_line template
 * stacked under Content, and Content is then enlarged to fit them. btnBack returns to whatever
 * scene name statics.sonekran holds.
 */
using System;
using System.Net.Security;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Security.Cryptography;
using ZXing;
using TMPro;

namespace AssemblyCSharp
{
    /// <summary>
    /// result_word_detail and the classes below mirror the reply JSON by field name; result 0 marks
    /// a failure, with err set.
    /// </summary>
    [Serializable]
    public class result_word_detail
    {
        public int result;
        public string err;
        public res_word data;
    }

    [Serializable]
    public class res_word
    {
        public string word;
        public string translated;
        public string wordCategory;
        public string[] choices;
        public int[] answers;
        public string[] answersstr;
        public WordsAPI[] WordsAPIResults;
        public word_icons[] icons;
    }

    [Serializable]
    public class WordsAPI
    {
        public string definition;
        public string[] examples;
    }

    [Serializable]
    public class word_icons
    {
        public string base64;
    }

    public class word_detail : MonoBehaviour
    {
        Text translate;
        TextMeshProUGUI synonyms;
        TextMeshProUGUI partofspeech;
        TextMeshProUGUI word;
        GameObject gomsg;
        public word_detail()
        {
           
        }
        
        void Start()
        {
            gomsg = GameObject.Find("DialogLayer");

            ws wservice = new ws();
            StartCoroutine(wservice.postGetWordResults(statics.aktif_kelime_id, (status) =>
            {
                if (status.error != null)
                {
                    statics.mesajGoster(gomsg, "Uyarı", "Tüm Alanları Doldurun");
                    return;
                }

                result_word_detail tmp = JsonUtility.FromJson<result_word_detail>(status.text);
                if (tmp.result == 0)
                {
                    statics.mesajGoster(gomsg, "Uyarı", tmp.err);
                }
                else
                {
                    GameObject gContent = GameObject.Find("Content");
                    GameObject gDefLine = GameObject.Find("extra_def_line");
                    GameObject gDefScrolbar = GameObject.Find("defScrolbar");

                    GameObject gWord = GameObject.Find("txt_word");
                    word = gWord.GetComponent<TextMeshProUGUI>();
                    word.text = tmp.data.word;

                    GameObject gTranslate = GameObject.Find("txt_translate");
                    translate = gTranslate.GetComponent<Text>();
                    // Any "undefined" text inside the translation is removed, so "cat undefined"
                    // becomes "cat ".
                    translate.text = tmp.data.translated.Replace("undefined", string.Empty);

                    GameObject gSynonyms = GameObject.Find("txt_synonyms");
                    synonyms = gSynonyms.GetComponent<TextMeshProUGUI>();
                    string tmpEs = string.Empty;
                    // Each answer is an index into choices. For example, choices
                    // ["big","small","large"] with answers [0,2] yields "big,large," with a
                    // trailing comma.
                    for (int i = 0; i < tmp.data.answers.Length; i++)
                    {
                        tmpEs += tmp.data.choices[tmp.data.answers[i]] + ",";
                    }
                    synonyms.text = tmpEs;

                    GameObject gpartofspeech = GameObject.Find("txt_partofspeech");
                    partofspeech = gpartofspeech.GetComponent<TextMeshProUGUI>();
                    partofspeech.text = tmp.data.wordCategory;

                    Scrollbar scrol = gDefScrolbar.GetComponent<Scrollbar>();
                    RectTransform r = gContent.GetComponentInChildren<RectTransform>();
                    float totalholder = 0;

                    // count drives the vertical offset of each copied line, and totalholder sums
                    // their heights to size the content.
                    int count = 0;
                    foreach (WordsAPI def in tmp.data.WordsAPIResults)
                    {
                        GameObject lineToAdd = Instantiate(gDefLine);
                        Transform definition = lineToAdd.transform.Find("definition");
                        Transform example = lineToAdd.transform.Find("example");

                        // GetComponentInParent also checks the object itself, so a Text on
                        // definition or example is found before any Text on its parents.
                        Text def_text = definition.GetComponentInParent<Text>();
                        Text exam_text = example.GetComponentInParent<Text>();

                        def_text.text = def.definition;
                        exam_text.text = String.Join(",", def.examples);

                        RectTransform tmpRT = lineToAdd.GetComponentInChildren<RectTransform>();
                        // The offset grows downward by one line height per earlier line: with
                        // 40-unit lines, the third line moves 80 units below the template's y.
                        float height = count == 0 ? 0f : tmpRT.rect.height * count * -1;

                        totalholder += tmpRT.rect.height;

                        lineToAdd.transform.SetParent(gContent.transform, false);
                        // The position is set in world space after parenting; y keeps its value
                        // plus the offset, while x and z are forced to 0.
                        lineToAdd.transform.position = new Vector3(0, lineToAdd.transform.position.y + height, 0);

                        count++;
                    }

                    // The content rect only grows; if it is already at least as tall as all the
                    // lines together, its size is left alone.
                    if (r.sizeDelta.y < totalholder)
                    {
                        r.sizeDelta = new Vector2(r.rect.width, totalholder);
                    }

                    // Set after resizing so the scrollbar starts at its value-1 end.
                    scrol.value = 1;
                }
            }));
        }

        /// <summary>
        /// word_history sets statics.sonekran to its own scene name in its Start.
        /// </summary>
        public void btnBack()
        {
            SceneManager.LoadScene(statics.sonekran);
        }
        public void getInfo()
        {
            statics.mesajGoster(gomsg, "Bilgi", "Bu sayfada Eş Anlam bilgisi hariç bütün bilgiler, sanal zekalar ve dil servisleri üzerinden toplanan bilgiler tarafından sağlanmaktadır. Hatalı olduğunu düşündüğünüz bilgileri bize bilgi@kelimeoyunu.example adresinden mail atabilirsiniz.");
        }
        private void Update()
        {
        
        }
    }
}
