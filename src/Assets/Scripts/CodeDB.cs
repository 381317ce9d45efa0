/*
 * Unity component whose Awake stores itself in a static Instance, so other code can reach the
 * guild skill and shop tab references.
 */
using UnityEngine;
public class CodeDB : MonoBehaviour
{
    //技能
    public FormGuildBaseInfo_Tab_Skill baseInfoTabSkill;

    //商店
    public FormGuildBaseInfo_Tab_Shop baseInfoTabShop;


    private static CodeDB _Instance = null;
    public static CodeDB Instance
    {
        get
        {
            return CodeDB._Instance;
        }
    }

    void Awake()
    {
        CodeDB._Instance = this;
    }

    void Start()
    {

    }
}
