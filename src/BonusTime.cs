/*
 * Tracks a bonus meter on a slider and runs a timed bonus phase. Each AddBonusValue call adds one
 * point; at 30 points StartBonusTime pauses the main timer, switches the boxes to bonus boxes and
 * starts a 10-second countdown. Update runs the countdown while IsBonus is set, then restores the
 * timer and the boxes. Pause and Play stop and resume that countdown by toggling enabled.
 */
using UnityEngine;
using UnityEngine.UI;

//Bonus時間
//利用BonusValue計量器
//當BonusValue累進到30
//讓Range歸零，開始Bonus時間
public class BonusTime : MonoBehaviour 
{
	private TimerDisplay Timer_Display;
	private BoxControl Box_Control;
	public Slider m_Slider;
	public Text Txt;
	/// <summary>
	/// Points needed to start a bonus; the slider shows BonusValue / MaxValue, so 15 points fill it
	/// halfway.
	/// </summary>
	private float MaxValue = 30;//最大值30
	public bool IsBonus = false;

	void Start () 
	{
		BonusValue = 0;
		Timer_Display = FindObjectOfType<TimerDisplay> ();
		Box_Control = FindObjectOfType<BoxControl> ();
		Txt.gameObject.SetActive (false);
	}

	float BonusValue = 0;
	//增加計量值
	public void AddBonusValue()
	{
		// Points gained during a bonus are ignored, so the meter cannot refill while the countdown
		// runs.
		if (IsBonus) {
			return;
		}
		BonusValue += 1;
		m_Slider.value = BonusValue / MaxValue;

		//一但計量值到30，開始Bonus時間
		if (BonusValue >= MaxValue)
		{
			StartBonusTime ();
		}
	}

	float timer = 0;
	//Bonus倒數計時
	public void StartBonusTime()
	{
		// Re-enables the component in case it was paused, because Update must run for the
		// countdown.
		enabled = true;
		BonusValue = 0;
		IsBonus = true;
		Txt.gameObject.SetActive (true);
		Timer_Display.Pause ();
		Box_Control.SetBonusBoxs ();
		// Countdown length in seconds; Update divides by this same 10 to drive the slider.
		timer = 10;
	}

	public void Pause()
	{
		// Disabling the component stops Update, which freezes the countdown without changing its
		// state.
		enabled = false;
	}

	public void Play()
	{
		enabled = true;
	}

	void Update()
	{
		if (IsBonus) {
			timer -= Time.deltaTime;
			Txt.text = timer.ToString ("0.#");
			//當倒數結束時
			if (timer <= 0) {
				IsBonus = false;
				Timer_Display.Play ();
				// BonusValue was reset to 0 when the bonus started and stayed 0, so this empties
				// the slider.
				m_Slider.value = BonusValue / MaxValue;
				Txt.gameObject.SetActive (false);
				Box_Control.ResetBoxs ();
			} else {
				// The slider drains with the remaining time, for example 2.5 s left shows 0.25.
				m_Slider.value = timer/10;
			}
		}
	}

}
