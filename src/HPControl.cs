/*
 * Counts down three lives, hiding one life icon on each hit and ending the game when none are
 * left.
 */
using UnityEngine;

public class HPControl : MonoBehaviour 
{
	PlayerControl Player_Control;
	int HP =3 ;
	public GameObject[] HP_Arr;
	SEControl SE_Control;

	void Start () 
	{
		Player_Control = FindObjectOfType<PlayerControl> ();
		SE_Control = FindObjectOfType<SEControl> ();
	}

	public void Hurt()
	{
		HP--;
		// Further hits after zero drive HP negative, and this guard keeps them from indexing the
		// array.
		if (HP >= 0) 
		{
			// Icons are hidden from the highest index down, so HP_Arr needs at least three
			// entries.
			HP_Arr [HP].SetActive (false);
		}

		if (HP == 0) 
		{
			SE_Control.PlayAudio ("Fall");
			Player_Control.GameOver ();
		}
	}
}
