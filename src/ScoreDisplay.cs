using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour 
{
	public int Score = 0;
	public Text Txt;
	// The final score on the results panel.
	public Text OverScore_Txt;

	public void AddScore(int _Score)
	{
		Score += _Score;
		Txt.text = Score.ToString ();
	}

	public void ShowOverScore()
	{
		OverScore_Txt.text = Score.ToString ();
	}
}
