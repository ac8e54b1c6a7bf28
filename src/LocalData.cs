/*
 * Keeps the player's money, chosen skin and effect, and unlock flags for four skins and four
 * effects, mirrored in PlayerPrefs. Awake reads the two selections and then calls Init, which
 * loads the unlock flags and money. The setters and buy methods change a field and write its key
 * at once.
 */
using UnityEngine;

public class LocalData : SingletonClass{
	
	public int Money;

	public int Player_Index;

	public int Effect_Index;

	public bool[] LockSkik_Arr;

	public bool[] LockEffect_Arr;

	public int[] SkinPrice_Arr;

	public int[] EffectPrice_Arr;

	public bool IsBuff;

	void Awake() {
		Player_Index = PlayerPrefs.GetInt("cur_Skin");
		Effect_Index = PlayerPrefs.GetInt("cur_Effect");
		Init();
	}

	public void Init() {
		// Both lock arrays need at least four entries or these loops throw.
		for (int i = 0; i < 4; i++) {
			LockSkik_Arr[i] = PlayerPrefs.GetInt("Skin_" + i) == 1;
		}
		for (int i = 0; i < 4; i++) {
			LockEffect_Arr[i] = PlayerPrefs.GetInt("Effect" + i) == 1;
		}

		// Entry 0 is forced unlocked, since GetInt gives 0 for unsaved keys.
		LockSkik_Arr[0] = true;
		LockEffect_Arr[0] = true;
		Money = PlayerPrefs.GetInt("Money");
	}

	public void AddMoney(int _Value) {
		Money += _Value;
		PlayerPrefs.SetInt("Money", Money);
	}

	public void SetPlayerSkin(int _Index) {
		Player_Index = _Index;
		PlayerPrefs.SetInt("cur_Skin", _Index);
	}

	public void SetEffect(int _Index) {
		Effect_Index = _Index;
		PlayerPrefs.SetInt("cur_Effect", _Index);
	}

	public void BuySkin(int _Index) {	
		LockSkik_Arr[_Index] = true;
		PlayerPrefs.SetInt("Skin_" + _Index, 1);
		AddMoney(-SkinPrice_Arr[_Index]);
	}

	public void BuyEffect(int _Index) {
		LockEffect_Arr[_Index] = true;
		PlayerPrefs.SetInt("Effect" + _Index, 1);
		AddMoney(-EffectPrice_Arr[_Index]);
	}

	public override void LoadData(UnityEngine.Events.UnityAction _Action) {
		base.LoadData(_Action);
		m_Event.Invoke();
	}
}
