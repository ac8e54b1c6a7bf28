using UnityEngine;

public class PlayerControl : MonoBehaviour 
{
	// The panel starts inactive, so the scene hands it in.
	public GameOver Game_Over;

	//回合結束
	public void GameOver()
	{
		// Both timers stop, so the time-out cannot end the round a second time.
		FindObjectOfType<TimerDisplay> ().Pause ();
		FindObjectOfType<BonusTime> ().Pause ();
		Game_Over.Over ();
	}
}
