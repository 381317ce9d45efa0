/*
 * Forwards a friend-screen button click to GameUIFriend's matching handler according to mType:
 * add, remove, previous page or next page.
 */
using UnityEngine;

public class FriendButton : MonoBehaviour
{
    public enum E_BTNTYPE
    {
        ADD,
        REMOVE,
        PREV,
        NEXT,
    }

    public E_BTNTYPE mType;

    void OnClick()
    {
        switch (mType)
        {
            case E_BTNTYPE.ADD:
                GameUIFriend.Instance.OnBtnAdd();
                break;

            case E_BTNTYPE.REMOVE:
                GameUIFriend.Instance.OnBtnRemove();
                break;

            case E_BTNTYPE.PREV:
                GameUIFriend.Instance.OnBtnPrev();
                break;

            case E_BTNTYPE.NEXT:
                GameUIFriend.Instance.OnBtnNext();
                break;
        }
    }
}
