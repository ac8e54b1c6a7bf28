/*
 * Counts a round down from TimeLimit seconds by each frame's deltaTime, showing whole seconds in
 * Txt, and at zero calls PlayerControl.GameOver, which pauses this timer.
 */
using UnityEngine;
using UnityEngine.UI;

//回合倒數計時
public class TimerDisplay : MonoBehaviour 
{
	public float TimeLimit = 60;
	public Text Txt;
	float Timer;
	PlayerControl Player_Control;

	void Start () 
	{
		Timer = TimeLimit;
		Player_Control = FindObjectOfType<PlayerControl> ();
	}

	// Disabling stops Update, which freezes the countdown.
	public void Pause()
	{
		enabled = false;
	}

	public void Play()
	{
		enabled = true;
	}

	void Update()
	{
		Timer -= Time.deltaTime;
		//時間到，回合結束
		if (Timer <= 0) {
			Timer = 0;
			Player_Control.GameOver ();
		}
		Txt.text = Timer.ToString ("0");
	}
}
