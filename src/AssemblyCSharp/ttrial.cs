/*
 * Runs one timed quiz round. Start opens a game and loads a first batch of questions through two
 * nested callbacks; only after both succeed does it wire the countdown text and pause dialog, show
 * the first question and set started. FixedUpdate then counts timeLeft down while started and not
 * paused, and calls endGame when it drops below zero. Questions flow from the server into the
 * statics.aktif_sorular queue, the shown one is mirrored in statics.aktif_soru and its id in
 * statics.aktif_soru_id, and sendAnswerAndGetNextQuestion reads that id back when posting the
 * checked choices. Server or network failures show a dialog, and in most paths also return to
 * GameMenu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
using UnityEngine.SocialPlatforms.Impl;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using TMPro;
using MaterialUI;

namespace AssemblyCSharp
{
    public class ttrial : MonoBehaviour
    {
        public res_question soru;
        /// <summary>
        /// Set true by pauseGame and false by resumeGame; while it is true, FixedUpdate skips both
        /// the display and the countdown.
        /// </summary>
        public bool paused;
        /// <summary>
        /// Becomes true only once the first question is displayed, so FixedUpdate never touches
        /// tmeshCo before Start's callbacks have looked it up.
        /// </summary>
        public bool started;
        private TextMeshProUGUI tmeshCo;
        public GameObject pausePanel;
        public DialogBoxConfig dc;
        private Animator animationObj;
        GameObject gomsg;
        private float timeLeft = statics.oyun_suresi;
        
        void Start()
        {
            
            // Looked up once and passed to every statics.mesajGoster call in this class as the
            // dialog host.
            gomsg = GameObject.Find("DialogLayer");
            // Read again at the start, so the round length comes only from statics.oyun_suresi.
            timeLeft = statics.oyun_suresi;

            ws wservice = new ws();

            StartCoroutine(wservice.postNewGame((status) =>
            {
                // A transport error ends the attempt here: no game id has been stored yet, so the
                // scene goes back to GameMenu.
                if (status.error != null)
                {
                    Debug.Log("aa");
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    SceneManager.LoadScene("GameMenu");
                    return;
                }

                res_newGame tmp = JsonUtility.FromJson<res_newGame>(status.text);
                // A reply with result 0 is a refusal from the server; its err text is shown before
                // leaving the scene.
                if (tmp.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", tmp.err);
                    SceneManager.LoadScene("GameMenu");
                }
                else
                {
                    // The new game id is stored before the question request is started.
                    statics.aktif_oyun_id = tmp.id;


                    StartCoroutine(wservice.postGetQuestions((sorular) =>
                    {
                        if (sorular.error != null)
                        {
                            statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                            SceneManager.LoadScene("GameMenu");
                            return;
                        }

                        res_questions tmp2 = JsonUtility.FromJson<res_questions>(sorular.text);
                        if (tmp2.result == 0)
                        {
                            statics.mesajGoster(gomsg, "Hata", tmp2.err);
                            SceneManager.LoadScene("GameMenu");
                        }
                        else
                        {
                            // The whole batch becomes the question queue; the first entry is
                            // dequeued below, so the queue keeps only the rest.
                            statics.aktif_sorular = new Queue<res_question>(tmp2.data);
                            paused = false;
                            var countdownObj = GameObject.Find("txt_countdown");
                            pausePanel = GameObject.Find("PauseDialogBox");
                            // The pause dialog starts closed; pauseGame and resumeGame open and
                            // close this same instance later.
                            dc = pausePanel.GetComponentInChildren<DialogBoxConfig>();
                            dc.Close();
                            tmeshCo = countdownObj.GetComponent<TextMeshProUGUI>();
                            soru = statics.aktif_sorular.Dequeue();
                            statics.aktif_soru = soru;
                            this.setQuestionFields(soru);
                            // Set last so the countdown begins only after every UI reference above
                            // is in place.
                            started = true;
                        }
                    }));
                }
            }));
        }

        private void FixedUpdate()
        {
            if (!paused && started)
            {
                // Example: timeLeft 75.6 gives a span of 1 min 15.6 s, and the DateTime built from
                // its ticks formats as 01:15; only minutes and seconds are printed.
                TimeSpan span = TimeSpan.FromSeconds(timeLeft);
                tmeshCo.text = new System.DateTime(span.Ticks).ToString("mm:ss");
                // The text is written before the decrement, so each tick shows the time left at
                // the start of that tick.
                timeLeft -= Time.deltaTime;
                Debug.Log(timeLeft);
                if (timeLeft < 0)
                {
                    Debug.Log("Bitti");
                    // Clearing started before calling endGame stops later ticks from calling it
                    // again while its request is pending.
                    started = false;
                    endGame();
                }
            }
        }

        /// <summary>
        /// Shows the next queued question. When the queue is empty it first requests a new batch
        /// and shows that batch's first entry from the callback, so in that case the screen updates
        /// only after the reply arrives.
        /// </summary>
        public void getNextQuestion()
        {
            if(statics.aktif_sorular.Count == 0)
            {
                ws wservice = new ws();
                StartCoroutine(wservice.postGetQuestions((sorular) =>
                {
                    if (sorular.error != null)
                    {
                        statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                        SceneManager.LoadScene("GameMenu");
                        return;
                    }

                    res_questions tmp2 = JsonUtility.FromJson<res_questions>(sorular.text);
                    if (tmp2.result == 0)
                    {
                        statics.mesajGoster(gomsg, "Hata", tmp2.err);
                        SceneManager.LoadScene("GameMenu");
                    }
                    else
                    {
                        // Replaces the emptied queue; the Dequeue below needs the new batch to
                        // hold at least one question.
                        statics.aktif_sorular = new Queue<res_question>(tmp2.data);
                        statics.aktif_soru = statics.aktif_sorular.Dequeue();
                        this.setQuestionFields(statics.aktif_soru);
                    }
                }));
            }
            else
            {
                statics.aktif_soru = statics.aktif_sorular.Dequeue();
                this.setQuestionFields(statics.aktif_soru);
            }
        }

        /// <summary>
        /// Posts the current question id with the checked choices and moves on only after the
        /// server accepts the answer. A transport error shows a dialog but keeps the current
        /// question and scene, while a result of 0 returns to GameMenu.
        /// </summary>
        public void sendAnswerAndGetNextQuestion()
        {
            // Read from statics, where setQuestionFields stored it, so this must run after a
            // question has been shown.
            string qid = statics.aktif_soru_id;
            // This call also unchecks all five toggles, so the next question starts with none
            // checked.
            string secenekler = this.getCheckedChoices();
            ws wservice = new ws();
            StartCoroutine(wservice.postAnswerQuestion(qid, secenekler, (cevap) =>
            {
                if (cevap.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }

                res_newGame tmp = JsonUtility.FromJson<res_newGame>(cevap.text);
                if (tmp.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", tmp.err);
                    SceneManager.LoadScene("GameMenu");
                }
                else
                {
                    this.getNextQuestion();
                }
            }));
        }

        /// <summary>
        /// Refills statics.aktif_sorular with a fresh batch, dropping anything still queued,
        /// without changing the question on screen.
        /// </summary>
        public void fetchNewQuestions()
        {
            ws wservice = new ws();
            StartCoroutine(wservice.postGetQuestions((sorular) =>
            {
                if (sorular.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    SceneManager.LoadScene("GameMenu");
                    return;
                }

                res_questions tmp2 = JsonUtility.FromJson<res_questions>(sorular.text);
                if (tmp2.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", tmp2.err);
                    SceneManager.LoadScene("GameMenu");
                }
                else
                {
                    statics.aktif_sorular = new Queue<res_question>(tmp2.data);
                }
            }));
        }

        /// <summary>
        /// The timer stops because FixedUpdate checks paused; timeLeft keeps its value until
        /// resumeGame clears the flag.
        /// </summary>
        public void pauseGame()
        {
            this.paused = true;
            this.dc.Open();
        }

        public void resumeGame()
        {
            this.paused = false;
            this.dc.Close();
        }

        /// <summary>
        /// Reports the end of the round, and only a successful reply closes the pause dialog and
        /// loads gameSummary. On failure a dialog is shown and the scene stays; when FixedUpdate
        /// made the call, started is already false, so the timer stays stopped.
        /// </summary>
        public void endGame()
        {
            ws wservice = new ws();

            StartCoroutine(wservice.postEndGame((sorular) =>
            {
                if (sorular.error != null)
                {
                    statics.mesajGoster(gomsg, "Hata", "Ağ / Sunucu hatası");
                    return;
                }

                res_questions tmp2 = JsonUtility.FromJson<res_questions>(sorular.text);
                if (tmp2.result == 0)
                {
                    statics.mesajGoster(gomsg, "Hata", tmp2.err);
                }
                else
                {
                    this.dc.Close();
                    SceneManager.LoadScene("gameSummary");
                }
            }));
        }

        /// <summary>
        /// Stores the question id for the answer post and fills the prompt and the labels lbl_a to
        /// lbl_e by index, so choices must hold at least five entries; entries beyond the fifth are
        /// not shown.
        /// </summary>
        public void setQuestionFields(res_question soru)
        {
            statics.aktif_soru_id = soru.id;
            GameObject txtQuestion = GameObject.Find("soru_txt");
            Text soruTxt = txtQuestion.GetComponent<Text>();

            soruTxt.text = "Which of the following expressions is synonymous with  "+soru.word;

            GameObject txta = GameObject.Find("lbl_a");
            GameObject txtb = GameObject.Find("lbl_b");
            GameObject txtc = GameObject.Find("lbl_c");
            GameObject txtd = GameObject.Find("lbl_d");
            GameObject txte = GameObject.Find("lbl_e");


            Text lbla = txta.GetComponent<Text>();
            Text lblb = txtb.GetComponent<Text>();
            Text lblc = txtc.GetComponent<Text>();
            Text lbld = txtd.GetComponent<Text>();
            Text lble = txte.GetComponent<Text>();

            lbla.text = soru.choices[0];
            lblb.text = soru.choices[1];
            lblc.text = soru.choices[2];
            lbld.text = soru.choices[3];
            lble.text = soru.choices[4];

        }

        /// <summary>
        /// Collects the letters of the checked toggles, unchecks every toggle, and returns the
        /// letters sorted and comma-joined. For example, A and D checked gives "A,D"; with none
        /// checked it returns an empty string.
        /// </summary>
        public string getCheckedChoices()
        {
            ArrayList tmp = new ArrayList();
            GameObject objA = GameObject.Find("AToggle");
            GameObject objB = GameObject.Find("BToggle");
            GameObject objC = GameObject.Find("CToggle");
            GameObject objD = GameObject.Find("DToggle");
            GameObject objE = GameObject.Find("EToggle");

            Toggle tA = objA.GetComponent<Toggle>();
            Toggle tB = objB.GetComponent<Toggle>();
            Toggle tC = objC.GetComponent<Toggle>();
            Toggle tD = objD.GetComponent<Toggle>();
            Toggle tE = objE.GetComponent<Toggle>();

            if (tA.isOn) { tmp.Add("A"); }
            if (tB.isOn) { tmp.Add("B"); }
            if (tC.isOn) { tmp.Add("C"); }
            if (tD.isOn) { tmp.Add("D"); }
            if (tE.isOn) { tmp.Add("E"); }

            tA.isOn = false; tB.isOn = false; tC.isOn = false; tD.isOn = false; tE.isOn = false;

            tmp.Sort();

            if (tmp.Count > 0)
            {
                return String.Join(",", (string[])tmp.ToArray(typeof(string)));
            }
            else
            {
                return string.Empty;
            }
        }

        public void deleteUser()
        {
            statics.resetUserPrefs();
        }
    }
}
