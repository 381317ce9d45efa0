/*
 * Clicking this object folds a bar of buttons open or shut with 0.3-second eased tweens. Closing
 * slides every button to this object's local position and scales m_bk to zero. Opening slides each
 * button back to the position recorded in Start and scales m_bk back to one. The bar starts open.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIFunctionBar : MonoBehaviour {
    private Transform trans;
    public Dictionary<GameObject, Vector3> oldPos = new Dictionary<GameObject, Vector3>();
    public GameObject[] aryButtons;
    private bool isOpen = true;
	public GameObject m_bk;
	
	
	
    void Start () {

        trans = transform;
        foreach (GameObject go in aryButtons)
        {
            // Positions are captured once. Dictionary.Add throws if aryButtons lists the same
            // object twice.
            oldPos.Add(go, go.transform.localPosition);
        }

       
	}

 
	
    void OnClick()
    {
        isOpen = !isOpen;

        if (isOpen)
        {
            foreach (GameObject go in aryButtons)
            {
                TweenPosition tp = TweenPosition.Begin(go, 0.3f, oldPos[go]);
                tp.method = UITweener.Method.EaseInOut;
            }
            TweenScale ts = TweenScale.Begin(m_bk, 0.3f, new Vector3(1f , 1f, 1f));

            ts.method = UITweener.Method.EaseInOut;
        }
        else
        {
            foreach (GameObject go in aryButtons)
            {
                // Each button's local-position target is this object's local position value.
                TweenPosition tp = TweenPosition.Begin(go, 0.3f, trans.localPosition);
                tp.method = UITweener.Method.EaseInOut;

               
            }

            TweenScale ts = TweenScale.Begin(m_bk, 0.3f, new Vector3(0f, 0f, 0f));

            ts.method = UITweener.Method.EaseInOut;
        }
    }



}
