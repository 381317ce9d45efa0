using UnityEngine;
 
    public enum eUVMoveDir
    {
        MoveRight=0,//右移
        MoveLeft=1,//左移
        MoveUp=2,//上移
        MoveDown=3,//下移
    }
