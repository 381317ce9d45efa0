using UnityEngine;

public enum GameUIChooseIconType
{
    GameUIChooseIconTypeQuest = 0,//任务
    GameUIChooseIconTypeStrength,//强化
    GameUIChooseIconTypeItem,//物品强化
    GameUIChooseIconTypePoint,//带电量的装备
}

public class GameUIChooseIcon : MonoBehaviour {

    public GameObject[] chooseIcon;
    
    private static GameUIChooseIcon mInstance = null;
    public static GameUIChooseIcon instance
    {
        get
        {
            return mInstance;
        }
    }
    
    void Start () {
        mInstance = this;
	}

    public void setChooseIconType(GameUIChooseIconType type)
    {
        foreach (GameObject chooseIconch in chooseIcon)
        {
            chooseIconch.SetActive(false);
        }
        
        chooseIcon[(int)type].SetActive(true);
    }
}
