/*
 * Runs a short explosion effect that hides itself about 0.4 s after Init, so it can be pooled and
 * reused.
 */
using UnityEngine;

public class BoomEffect : MonoBehaviour 
{
	public SpriteRenderer r;
	public Color StartColor;
	public Color EndColor;
	float Timer;

	public void Init()
	{
		Timer = 0;
		gameObject.SetActive (true);
	}

	public void Update()
	{
		// Timer rises by 2.5 per second, so it reaches 1 after 0.4 seconds.
		Timer += Time.deltaTime*2.5f;
		if (Timer >= 1) {
			gameObject.SetActive (false);
		}
	}
}
