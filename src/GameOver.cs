/*
 * Shows a time-out panel and, one second later, the result panel, where the final score is
 * submitted and turned into money. The money is score/100, or score/50 while a one-use buff flag
 * is set. The buttons use the sound and ranking objects that DelayOver looks up, so they depend on
 * DelayOver having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {	
	public LocalData Local_Data;
	public ScoreDisplay Score_Display;
	int Money = 0; 					// 金額
	public Text Money_txt;  		//金額顯示用Text
	GPGControl GPG_Control;
	SEControl SE;
	public GameObject DoubleMoney_Icon;
	public GameObject TimeOutObj;
	public GameObject ResultObj;

	public void Over()
	{
		TimeOutObj.SetActive (true);
		ResultObj.SetActive (false);
		gameObject.SetActive (true);
		StartCoroutine (DelayOver ());
	}

	IEnumerator DelayOver()
	{
		yield return new WaitForSeconds (1);
		TimeOutObj.SetActive (false);
		ResultObj.SetActive (true);
		// Local_Data may be set in the inspector; the other two are always looked up.
		if (Local_Data == null) 
		{
			Local_Data = FindObjectOfType<LocalData>();
		}
		GPG_Control =FindObjectOfType<GPGControl >();
		SE =FindObjectOfType<SEControl >();
		// The buff is read here and cleared below, so it doubles the payout of one game only.
		bool  IsBuff =PlayerPrefs.GetInt ("IsBuff") == 1; 
		gameObject.SetActive (true);
		Score_Display.ShowOverScore ();
		GPG_Control.UpdataScore (Score_Display.Score);
		if (IsBuff)
		{
			DoubleMoney_Icon.SetActive (true);
			// Integer division: a score of 1234 gives 24 here and 12 without the buff.
			Money = Score_Display.Score /50;
		}
		else
		{
			DoubleMoney_Icon.SetActive (false);
			Money = Score_Display.Score /100;
		}
		Money_txt.text = Money.ToString ();
		PlayerPrefs.SetInt ("IsBuff", 0);
		Local_Data.AddMoney (Money);
	}

	public void LinkToFB()
	{
		// Opens an external web page through Application.OpenURL.
		Application.OpenURL ("https://www.facebook.com/ExamplePuzzleTeam/"); //進入粉絲頁
	}

	public void ShowRank()
	{
		SE.PlayAudio("ButtonSFX_01");
		GPG_Control.ShowRank ();
	}

	public void PlayAgain()
	{
		SE.PlayAudio("ButtonSFX_01");
		// Restarts the game by loading the scene named "Play".
		Application.LoadLevel ("Play");
	}
}
