/*
 * Holds shared static state for the game scenes, such as the room id that game_summary requests
 * and the game time it shows. It also has helpers for the stored user keys and the shared dialog.
 * mesajGoster expects the dialog object to have children named Title and Text, with a
 * DialogBoxConfig on the object itself or a parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MaterialUI;
using System;

namespace AssemblyCSharp
{
	public static class statics
	{

		public static string aktif_oyun_id;
		public static Queue<res_question> aktif_sorular;
		public static string aktif_soru_id;
		public static res_question aktif_soru;

        public static string aktif_kelime_id;

		public static string sonekran;

        public static float oyun_suresi = 60;
        public static String url = "https://api.example/";
		public static void saveUserPref(string id, string ad, string soyad, string email, string sifre)
		{
			PlayerPrefs.SetString("userid", id);
			PlayerPrefs.SetString("ad", ad);
			PlayerPrefs.SetString("soyad", soyad);
			PlayerPrefs.SetString("email", email);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Deletes every key saveUserPref writes plus sifre, then saves; without userid, startup
		/// opens MainMenu.
		/// </summary>
		public static void resetUserPrefs()
		{
			PlayerPrefs.DeleteKey("userid");
			PlayerPrefs.DeleteKey("ad");
			PlayerPrefs.DeleteKey("soyad");
			PlayerPrefs.DeleteKey("email");
			PlayerPrefs.DeleteKey("sifre");
			PlayerPrefs.Save();
		}

		public static void mesajGoster(GameObject go, String baslik, String mesaj)
		{
			Transform goTitle = go.transform.Find("Title");
			Transform goText = go.transform.Find("Text");

			// GetComponentInParent starts at the child itself, so each Text is normally the one on
			// Title or Text.
			Text text_tmpT = goTitle.GetComponentInParent<Text>();
			Text text_tmp = goText.GetComponentInParent<Text>();

			text_tmpT.text = baslik;
			text_tmp.text = mesaj;


			DialogBoxConfig dlg = go.GetComponentInParent<DialogBoxConfig>();
			dlg.Open();
		}

	}	

    public class res_newGame
    {
        public int result;
        public string err;
        public string id;
    }

    [Serializable]
    public class res_questions
    {
        public int result;
        public string err;
        public res_question[] data;
    }
    [Serializable]
    public class res_question
    {
        public string id;
        public string word;
        public string wordCategory;
        public string[] choices;
        public string[] answers;
        public string[] answersstr;
    }
}
