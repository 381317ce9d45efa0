/*
 * Holds one reward button's label, collider, background sprite and index as fields for other
 * scripts to use.
 */
using UnityEngine;


public class GetReward_Button : MonoBehaviour
{
   
    public UILabel btn_label;
    public BoxCollider box_collider;
    public int m_index = 0;
   public UISprite background;
   
	void Start () {
	
	}
}
