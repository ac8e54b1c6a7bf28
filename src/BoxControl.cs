/*
 * Manages a vertical stack of pooled boxes ordered by ID, with index 0 at the floor and the box at
 * index 3 as the target. Removing the target collects any run of the same type next to it, plays
 * effects, and respawns the removed boxes at the top with new IDs. The boxes above the gap are
 * parented to GroupA, which FixedUpdate slides down to close the gap. When the slide ends, the
 * list is re-sorted and a new target is picked; outside the bonus, RemoveDropBox checks for
 * another run, so matches can cascade. SortOut must run after every ID change, because Index,
 * NextBox and LastBox come from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//最一開始的佈置方式
//目標是在4先拉出來，先記住目標
//記住目標的上一個和下一個
//刪除目標
//放出新的方塊到BoxList尾端
//1.2.3往上移動，通通改成2.3.4，目標3
//
//2.3.4.5.6.7.8.9.10.11
//Target:5
//5.6.7.8.9.10.11.0.1.2
//Target:2
//
//在TargetList裡面找
//上一個與下一個是否為同個顏色
//如果是的話再接著找，直到上一個/下一個為null/不是同個顏色
//null/上一個/下一個真正的Target為範圍
//
//將範圍內的索引物件設為target
//一個一個消除
//1.每種Type有幾個
//2.獲得上一個的Index與下一個的Index
//3.將範圍內的Index設為Target
//4.開始刪除，產生事件。
//4.刪除範圍內的Target，按順序往上新增。
//5.重新排序
//
//1.建立方塊列表，目前不用刪除，依舊照順序排放
//2.將切換區分出兩個Group，再交換時優化速度
//
public class BoxControl : MonoBehaviour 
{
	LocalData Local_Data;
	public List<BoxClass> Box_List = new List<BoxClass>();
	public List<BoxClass> Target_List = new List<BoxClass>();
	public bool IsDrop = false;
	bool IsBonus = false;
	float Timer = 0;
	public GameObject BoxPrefabs;
	public BoxClass Target;
	int Num = 0;
	int Count = 0;
	public BoxClass NextBox;
	public BoxClass LastBox;
	public Transform GroupA;
	public Transform GroupB;
	Vector3 StartPos;
	Vector3 EndPos;
	SEControl SE_Control;
	BonusTime Bonus_Time;
	ScoreDisplay Score_Display;
	BoomEffectControl BoomEffect_Control;
	public float BoxHeight = 0.45f;
	/// <summary>
	/// Starting types for the 20 initial boxes; SetBonusBoxs later reuses it to save the current
	/// types during a bonus.
	/// </summary>
	int[] TempList = new int[]{0, 1, 0, 1, 2, 0, 1, 2, 0, 1, 0, 2, 0, 1, 0, 2, 0, 1, 0, 1};

	int Score = 50;

	/// <summary>
	/// World y of the bottom box; each box sits BoxHeight above the one below.
	/// </summary>
	float Floor_Pos = -4.6f;

	public void Start()
	{
		Local_Data = FindObjectOfType<LocalData> ();
		Init ();
	}

	//Target下方方塊下降
	public void FixedUpdate()
	{
		// Timer rises by 20 per second, so a drop takes about 0.05 s.
		if (IsDrop && Timer < 1) 
		{
			if (Bonus_Time.IsBonus) 
			{
				Timer += Time.deltaTime * 20;
			}
			else
			{
				Timer += Time.deltaTime * 20;
			}
			if (NextBox == null) 
			{
				print ("NextBox==null");
				return;
			}

			if (NextBox.LastBox != null) 
			{
				// After Drop's SortOut, NextBox.LastBox is the box just below the gap, so NextBox
				// lands one box height above it.
				EndPos = NextBox.LastBox.transform.position + new Vector3 (0, BoxHeight, 0);
			} 
			else 
			{
				EndPos = new Vector3 (0, Floor_Pos, 0);
			}
			// GroupA was moved to NextBox's position before the boxes were parented to it, so
			// moving GroupA moves NextBox exactly from StartPos to EndPos.
			GroupA.transform.position = Vector3.Slerp (StartPos, EndPos, Timer);
			if (Timer >= 1) 
			{
				SortOut ();
				SetTargetBox ();
				if (Bonus_Time.IsBonus) 
				{
					IsDrop = false;
				} 
				else 
				{
					// Checks the box now at the target slot for a new run; if one is found, the
					// removal and drop repeat.
					RemoveDropBox ();
				}
			}
		}
	}

	//初始化方式：
	//1.目前不會有障礙物
	//2.前3個各是0.1.2
	//3.最後一個不能與前一個相同，兩兩不相同，剩餘的直接使用前面列表的排法，用20個方塊
	public void Init()
	{
		Bonus_Time = FindObjectOfType<BonusTime> ();
		SE_Control = FindObjectOfType<SEControl> ();
		Score_Display = FindObjectOfType<ScoreDisplay> ();
		BoomEffect_Control = FindObjectOfType<BoomEffectControl> ();
		//產生20個方塊
		for (int i = 0; i < 20; i++) 
		{
			// Num still holds this box's index here, because GetBox increments it; box 2 goes to
			// -4.6 + 2 × 0.45 = -3.7.
			Vector3 Pos = new Vector3 (0,Num*BoxHeight+ Floor_Pos, 0);
			BoxClass Box = GetBox ();
			// Replaces the random type that GetBox's NewBox picked with the fixed starting layout.
			Box.SetBox(TempList[i]);
			Box.transform.position = Pos;
		}
		SortOut ();
		SetTargetBox ();
	}

	//回傳方塊
	public BoxClass GetBox()
	{
		BoxClass Box = null;
		for (int i = 0; i < Box_List.Count; i++) 
		{
			// Reuses the first inactive box; a new one is created only when all pooled boxes are
			// active.
			if (!Box_List[i].gameObject.activeSelf)
			{
				Box = Box_List [i];
				break;
			}
		}
		if (Box == null) 
		{
			GameObject o = Instantiate (BoxPrefabs);
			o.transform.SetParent (transform);
			Box = o.GetComponent<BoxClass>();
			Box.Init();
			Box_List.Add (Box);
		}
		// Every returned box gets a new, higher ID, so after sorting it lands at the top.
		Box.NewBox (Num);
		Num++;
		return Box;
	}

	//將方塊列表的ID排序
	public void SortOut()
	{
		//根據每個方塊的ID排序
		Box_List.Sort(delegate(BoxClass x, BoxClass y) {
			if (x.ID > y.ID)
				return 1;
			if (x.ID == y.ID)
				return 0;
			return -1;
		});

		//設定每個方塊的上一個與下一個
		for (int i = 0; i < Box_List.Count; i++) 
		{
			Box_List [i].Index = i;
			Box_List [i].gameObject.name = "Box_"+i;
			if (i == 0) 
			{
				Box_List [i].LastBox = null;
			} 
			else 
			{
				Box_List [i].LastBox = Box_List [i - 1];
			}
			if (i == Box_List.Count-1) 
			{
				Box_List [i].NextBox = null;
			} 
			else 
			{
				Box_List [i].NextBox = Box_List [i + 1];
			}
		}
	}

	/// <summary>
	/// Box_List must hold at least four boxes for this index to exist.
	/// </summary>
	public void SetTargetBox()
	{
		Target = Box_List [3];
		Target.gameObject.name = "Target";
	}

	public void SpawnBox(BoxClass _Box)
	{
		BoxClass Box = _Box; 
		Box.NewBox (Num);
		if (IsBonus) 
		{
			Box.SetBox (3);
		}
		Num ++;
		SortOut ();
		if (Box.LastBox != null) 
		{
			print ("Have LastBox");
			// Rerolls a new top box that would make three of a kind with the two below it. For
			// example, if the two boxes below are type 1, the new box gets type 0 or 2.
			if (!IsBonus && Box.LastBox.LastBox != null && Box.Type == Box.LastBox.Type && Box.Type == Box.LastBox.LastBox.Type)
			{
				List<int> Types = new List<int> ();
				for (int i = 0; i < 3; i++) 
				{
					if (Box.LastBox.Type != i) 
					{
						Types.Add (i);
					}
				}
				int RanVal = Random.Range (0, Types.Count);
				Box.SetBox (Types [RanVal]);
			}
			// SortOut has just put this box last, so LastBox is the previous top and the new box
			// stacks one height above it.
			Box.transform.position = Box.LastBox.transform.position + new Vector3 (0, BoxHeight, 0);
		}
		else 
		{
			print ("Null LastBox");
			Box.transform.position = new Vector3 (0, Floor_Pos, 0);
		}
	}

	//刪除目標立方體
	public void RemoveTargetBox()
	{
		Target_List.Clear ();
		NextBox = null;
		LastBox = null;
		int Index = Target.Index;
		int Type  = Target.Type;
		// NextTest and LastTest fill Target_List with the matching neighbours above and below the
		// target, excluding the target itself, and set NextBox and LastBox to the first box that
		// differs. For example, with types 0,2,2,2,1 at indices 1 to 5 and the target at 3, the
		// list holds indices 4 and 2, NextBox is index 5 and LastBox is index 1.
		NextTest (Index, Type);
		LastTest (Index, Type);
		print ("Target_List.count:" + Target_List.Count);
		// More than one matching neighbour means the target is part of a run of at least three,
		// which is cleared together.
		if (Target_List.Count > 1) 
		{
			StartCoroutine (DelayRemoveTargetList ());
		} 
		else 
		{
			NextBox = Target.NextBox;
			LastBox = Target.LastBox;
			StartCoroutine (DelayRemoveTarget ());
		}
		// Runs at once, before the delayed removal, so GroupA starts at NextBox's position before
		// any box is re-parented.
		ResetGroup ();
	}

	//刪除目標立方體
	public void BonusRemoveTargetBox()
	{
		Target_List.Clear ();
		NextBox = Target.NextBox;
		LastBox = Target.LastBox;
		StartCoroutine (DelayBonusRemoveTarget ());
		ResetGroup ();
		// The sound name comes from the effect index; index 0 plays "SFX_01".
		SE_Control.PlayAudio ("SFX_0" + (Local_Data.Effect_Index+1));
	}

	//刪除掉落的立方體
	public void RemoveDropBox()
	{
		Target_List.Clear ();
		NextBox = null;
		LastBox = null;
		int Index = Target.Index;
		int Type  = Target.Type;
		NextTest (Index, Type);
		LastTest (Index, Type);
		print ("Target_List.count:" + Target_List.Count);
		if (Target_List.Count > 1) 
		{
			StartCoroutine (DelayRemoveTargetList ());
		} 
		else 
		{
			// With no run at the target slot the cascade ends here; the sound below still plays.
			IsDrop = false;
		}
		ResetGroup ();
		SE_Control.PlayAudio ("SFX_0" + (Local_Data.Effect_Index+1));
	}

	//延遲刪除目標立方體
	IEnumerator DelayRemoveTarget()
	{
		yield return new WaitForSeconds (0.1f);
		Target.Remove ();
		// SpawnBox re-sorts the list, so the Index values used by SetGroup_A and SetGroup_B
		// already reflect the target moving to the top.
		SpawnBox (Target);
		Bonus_Time.AddBonusValue ();
		Score_Display.AddScore (Score);
		SetGroup_A ();
		SetGroup_B ();
		Drop ();
	}
		
	//延遲刪除目標立方體
	IEnumerator DelayBonusRemoveTarget()
	{
		yield return new WaitForSeconds (0.01f);
		Target.Remove ();
		SpawnBox (Target);
		Bonus_Time.AddBonusValue ();
		Score_Display.AddScore (Score);
		SetGroup_A ();
		SetGroup_B ();
		Drop ();
	}

	//延遲刪除列表立方體
	IEnumerator DelayRemoveTargetList()
	{
		yield return new WaitForSeconds (0.1f);
		Target.Remove ();
		SpawnBox (Target);
		for (int i = 0; i < Target_List.Count; i++) 
		{
			Target_List [i].Remove ();
			SpawnBox (Target_List[i]);
			Bonus_Time.AddBonusValue ();
		}
		// Each neighbour in the run scores 60, for example two neighbours give 120; the target
		// itself adds nothing here, and the meter gains one point per neighbour.
		Score_Display.AddScore ((Score+10) * Target_List.Count);
		SetGroup_A ();
		SetGroup_B ();
		Drop ();
	}

	IEnumerator DelayDrop()
	{
		yield return new WaitForSeconds (0.1f);
		Drop ();
	}

	public void Drop()
	{
		SortOut ();
		Timer = 0;
		IsDrop = true;
	}

	public void ResetGroup()
	{
		for (int i = 0; i < Box_List.Count; i++) 
		{
			// Returns every box to this object first, so no box stays in a group from an earlier
			// removal.
			Box_List [i].transform.SetParent (transform);
		}
		if (NextBox != null) 
		{
			Vector3 Pos = NextBox.transform.position;
			GroupA.transform.position = Pos;
			StartPos =Pos;
		}
	}

	public void SetGroup_A()
	{
		if (NextBox == null) 
		{
			print ("NextBox:"+(NextBox == null));
			return;
		}
		// Parents NextBox and every box above it, including the boxes just respawned at the top,
		// so the whole upper part drops together.
		for (int i = NextBox.Index; i < Box_List.Count; i++) 
		{
			Box_List [i].transform.SetParent (GroupA);
		}
	}

	public void SetGroup_B()
	{
		if (LastBox == null) 
		{
			print ("LastBox:"+LastBox == null);
			return;
		}
		for (int i = LastBox.Index; i > -1 ; i--) 
		{
			Box_List [i].transform.SetParent (GroupB);
		}
	}

	public void NextTest(int _Index,int _Type)
	{
		_Index ++;
		// Only indices up to Count-2 are examined; if the run reaches that bound, NextBox stays
		// null.
		if (_Index < Box_List.Count-1) 
		{
			if (Box_List [_Index].Type == _Type) 
			{
				Target_List.Add (Box_List[_Index]);
				NextTest (_Index, _Type);
			}
			else
			{
				NextBox = Box_List [_Index];
			};
		}
	}

	public void LastTest(int _Index,int _Type)
	{
		_Index --;
		// If the run reaches the bottom box, LastBox stays null.
		if (_Index >=0) 
		{
			if (Box_List [_Index].Type == _Type) 
			{
				Target_List.Add (Box_List[_Index]);
				LastTest (_Index, _Type);
			}
			else
			{
				LastBox = Box_List [_Index];
			};
		}
	}

	//開始使用組合方塊
	public void SetBonusBoxs()
	{
		IsBonus = true;
		for (int i = 0; i < Box_List.Count; i++) 
		{
			// Saves each type by list position; TempList has 20 slots, so the pool must not hold
			// more boxes than that.
			TempList [i] = Box_List [i].Type;
		}
		for (int i = 0; i < Box_List.Count; i++) 
		{
			Box_List [i].SetBox (3);
		}
	}

	//恢復原本的方塊
	public void ResetBoxs()
	{
		IsBonus = false;
		for (int i = 0; i < Box_List.Count; i++) 
		{
			// Types are restored by list position, not by box.
			Box_List [i].SetBox (TempList [i]);
		}
	}
}
