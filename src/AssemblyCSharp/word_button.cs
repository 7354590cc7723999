using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
    /// <summary>
    /// List entry that opens the detail screen for its word.
    /// </summary>
    public class word_button : MonoBehaviour
    {
        public string wordid;
        public string Wordid
        {
            get { return wordid; }
            set { wordid = value; }
        }

        public word_button()
        {

        }

        public void btn_click()
        {
            // The id is passed through statics because the next scene reads it from there.
            statics.aktif_kelime_id = this.Wordid;
            Debug.Log(wordid);
            SceneManager.LoadScene("word_detail");
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
