/*
 * A single box in the stack, with a colour type shown as a sprite and links to the boxes below and
 * above. Init must run before NewBox or SetBox, because it loads the sprites and renderer they
 * use.
 */
using UnityEngine;

public class BoxClass : MonoBehaviour 
{
	/// <summary>
	/// Ordering key: BoxControl sorts boxes by ID, so a higher ID puts a box nearer the top.
	/// </summary>
	public int ID;
	/// <summary>
	/// Position in BoxControl's sorted list, rewritten on every SortOut.
	/// </summary>
	public int Index;
	/// <summary>
	/// Indexes the sprites loaded from the "Box" resources; 0 to 2 are random types and BoxControl
	/// uses 3 during the bonus.
	/// </summary>
	public int Type;
	public BoxClass NextBox;
	public BoxClass LastBox;
	Sprite[] Box_Image_Arr;
	SpriteRenderer Image;
	BoomEffectControl BoomEffect_Control;
	BoxControl Box_Control;

	public void Init()
	{
		Image = GetComponentInChildren<SpriteRenderer> ();
		Box_Image_Arr = Resources.LoadAll<Sprite>("Box");
		BoomEffect_Control = FindObjectOfType<BoomEffectControl> ();
		Box_Control = FindObjectOfType<BoxControl> ();
	}

	//針對ID新建一個方塊
	public void NewBox(int _ID)
	{
		ID = _ID;
		// Random.Range with int bounds excludes the upper bound, so this yields 0, 1 or 2.
		Type = Random.Range (0, 3);
		Image.sprite = Box_Image_Arr [Type];
		gameObject.SetActive (true);
	}

	//直接設定方塊
	public void SetBox(int _Type)
	{
		Type = _Type;
		Image.sprite = Box_Image_Arr [Type];
		gameObject.SetActive (true);
	}

	//刪除方塊的動畫
	public void Remove()
	{
		// Only plays the effect; the box stays active and the caller reuses it through SpawnBox.
		BoomEffect_Control.GetEffect (transform.position);
	}

}
