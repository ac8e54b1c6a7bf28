/*
 * Pools explosion effects, creating them from the prefab chosen by the saved effect index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomEffectControl : MonoBehaviour 
{
	public LocalData Local_Data;
	public int Index;
	public GameObject[] EffectPrefabs_Arr;
	public List<BoomEffect> Effect_List = new List<BoomEffect> ();

	public void Start()
	{
		Local_Data = FindObjectOfType<LocalData> ();
		// Index selects which entry of EffectPrefabs_Arr is created, so it must lie within that
		// array.
		Index = Local_Data.Effect_Index;
	}

	public void GetEffect(Vector3 _Pos)
	{
		BoomEffect Effect = null;
		// Without a break, the last inactive effect in the list is the one reused.
		for (int i = 0; i < Effect_List.Count; i++) {
			if (!Effect_List [i].gameObject.activeSelf) {
				Effect = Effect_List [i];
			}
		}
		// A new instance is created and kept in the pool only when every pooled effect is active.
		if (Effect == null) {
			GameObject o = Instantiate (EffectPrefabs_Arr [Index]);
			Effect = o.GetComponent<BoomEffect> ();
			Effect_List.Add (Effect);
		}
		// The effect is placed at the box position, moved 0.15 along negative z.
		Effect.transform.position = _Pos + new Vector3 (0, 0, -0.15f);
		Effect.Init ();
	}
}
