using UnityEngine;

public class PlaySkinDisplay : MonoBehaviour
{
    public LocalData Local_Data;
    public SpriteRenderer Player_Img;
    public Sprite[] Skin_Arr;
    // Start is called before the first frame update
    void Start()
    {
        Local_Data = FindObjectOfType<LocalData>();
        // Needs a LocalData in the scene and a Player_Index within Skin_Arr's bounds.
        Player_Img.sprite = Skin_Arr[Local_Data.Player_Index];

    }
}
