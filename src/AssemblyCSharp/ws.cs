/*
 * Builds every request of the game's client as a coroutine that posts a form and then hands the
 * finished WWW to a callback. Each public method only picks a path and its name–value pairs;
 * gonder puts the stored userid ahead of them, waits on the request and calls back whether it
 * failed or not. Because gonder is an iterator, nothing is built or sent until the returned
 * IEnumerator is first advanced, as StartCoroutine does, and statics.url is read at that moment.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The game's web client: each call posts a form with the player's id to statics.url plus its path and hands the
	/// answer to the callback.
	/// </summary>
	public class ws
	{
		/// <summary>
		/// alanlar alternates names and values: ("qid", "7", "secenekler", "A,B") gives the fields
		/// qid=7 and secenekler=A,B; an odd count throws at alanlar[i + 1].
		/// </summary>
		IEnumerator gonder(string yol, Action<WWW> callback, params string[] alanlar)
		{
			WWWForm form = new WWWForm();
			form.AddField("userid", PlayerPrefs.GetString("userid"));
			for (int i = 0; i < alanlar.Length; i += 2)
			{
				form.AddField(alanlar[i], alanlar[i + 1]);
			}
			WWW www = new WWW(statics.url + yol, form);
			yield return www;
			callback(www);
		}

		public IEnumerator postLogin(string eposta, string sifre, Action<WWW> callback)
		{
			return gonder("postLogin", callback, "eposta", eposta, "sifre", sifre);
		}

		public IEnumerator postSignup(string eposta, string sifre, string ad, string soyad, string cinsiyet, Action<WWW> callback)
		{
			return gonder("postSignup", callback, "eposta", eposta, "sifre", sifre, "ad", ad, "soyad", soyad, "cinsiyet", cinsiyet);
		}

		public IEnumerator checkReceipt(string platform, Action<WWW> callback)
		{
			return gonder("checkReceipt", callback, "platform", platform);
		}

		public IEnumerator postReceipt(string platform, string receipt, string productId, string transactionId, string signature, Action<WWW> callback)
		{
			return gonder("postReceipt", callback, "platform", platform, "receipt", receipt, "productId", productId, "transactionId", transactionId, "signature", signature);
		}

		public IEnumerator postNewGame(Action<WWW> callback)
		{
			return gonder("postNewGame", callback);
		}

		public IEnumerator postGetQuestions(Action<WWW> callback)
		{
			// statics.aktif_oyun_id is read here, when this method is called, not later when the
			// coroutine runs; the same holds for postAnswerQuestion and postEndGame.
			return gonder("postGetQuestions", callback, "oyunid", statics.aktif_oyun_id);
		}

		public IEnumerator postAnswerQuestion(string qid, string secenekler, Action<WWW> callback)
		{
			return gonder("postAnswerQuestion", callback, "oyunid", statics.aktif_oyun_id, "qid", qid, "secenekler", secenekler);
		}

		public IEnumerator postEndGame(Action<WWW> callback)
		{
			return gonder("postEndGame", callback, "oyunid", statics.aktif_oyun_id);
		}

		public IEnumerator postGetRoomResults(string oyunid, Action<WWW> callback)
		{
			return gonder("postGetRoomResults", callback, "oyunid", oyunid);
		}

		public IEnumerator postGetUserWordHistory(Action<WWW> callback)
		{
			return gonder("postGetUserWordHistory", callback);
		}

		public IEnumerator postGetWordResults(string kelimeid, Action<WWW> callback)
		{
			return gonder("postGetWordResults", callback, "kelimeid", kelimeid);
		}

		public IEnumerator postGetLeaderBoard(string donem, Action<WWW> callback)
		{
			return gonder("postGetLeaderBoard", callback, "donem", donem);
		}

		public IEnumerator postGetKampanyalar(string tip, Action<WWW> callback)
		{
			return gonder("postGetKampanyalar", callback, "tip", tip);
		}
	}

	[Serializable]
	public class checkresult
	{
		public int result;
		public string err;
		public string data;
	}

	public class check_return
	{
		public int durum;
		public DateTime date;
	}
}
