/*
 * Holds per-part model ids of a character and builds matching child nodes under a root.
 * CreateWithEquip copies a dress array, and ChangeEle and ChangeFashion edit single entries.
 * Generate shows the parts from index 0 up to EPartBoots and hides the fashion node, while
 * GenerateFashion hides those parts and shows only the fashion node. Nodes are empty GameObjects
 * named part_id, reused by name and hidden rather than destroyed.
 */
using UnityEngine;

// 角色模型组装: 记录每个部位(EquipPart)的模型编号, 在根节点下生成各部位(或整套时装)的节点
public class CharacterGenerator
{
    // 部位模型的配置已可用
    public static bool ReadyToUse = true;

    int m_Key;                  // 职业*10000 + 性别*1000
    int[] m_Elements = new int[(int)EquipPart.EPartMax];
    int m_Fashion = 0;

    public bool ConfigReady
    {
        get { return true; }
    }

    public static CharacterGenerator CreateWithEquip(int[] dress, int nKey)
    {
        CharacterGenerator gen = new CharacterGenerator();
        gen.m_Key = nKey;
        if (dress != null)
        {
            for (int i = 0; i < gen.m_Elements.Length && i < dress.Length; i++)
            {
                gen.m_Elements[i] = dress[i];
            }
            // The fashion id is read from the EPartFashion slot of the same array, and only when
            // the array reaches that index.
            if (dress.Length > (int)EquipPart.EPartFashion)
            {
                gen.m_Fashion = dress[(int)EquipPart.EPartFashion];
            }
        }
        return gen;
    }

    public void ChangeEle(EquipPart part, int nModelId)
    {
        m_Elements[(int)part] = nModelId;
    }

    public void ChangeFashion(int nModelId)
    {
        m_Fashion = nModelId;
    }

    public bool FashionLoaded()
    {
        return true;
    }

    // 部位节点名: 部位名_模型编号(模型编号含职业性别)
    string ElementName(int nPart, int nModelId)
    {
        // With m_Key 21000 and model 5, the name is "EPartBoots_21005" for the boots part.
        return ((EquipPart)nPart).ToString() + "_" + (m_Key + nModelId);
    }

    public void Generate(GameObject root)
    {
        if (root == null)
        {
            return;
        }
        for (int i = 0; i <= (int)EquipPart.EPartBoots; i++)
        {
            SetPart(root, i, m_Elements[i]);
        }
        SetPart(root, (int)EquipPart.EPartFashion, 0);
    }

    public void GenerateFashion(GameObject root)
    {
        if (root == null)
        {
            return;
        }
        for (int i = 0; i <= (int)EquipPart.EPartBoots; i++)
        {
            SetPart(root, i, 0);
        }
        SetPart(root, (int)EquipPart.EPartFashion, m_Fashion);
    }

    // 部位节点: 有模型时建立/显示, 没有时隐藏
    void SetPart(GameObject root, int nPart, int nModelId)
    {
        string prefix = ((EquipPart)nPart).ToString() + "_";
        // Hides every node of this part whatever its model, so at most the requested one ends up
        // active.
        for (int c = root.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = root.transform.GetChild(c);
            if (child.name.StartsWith(prefix))
            {
                child.gameObject.SetActive(false);
            }
        }
        // A zero or negative model id leaves the part hidden.
        if (nModelId <= 0)
        {
            return;
        }
        string name = ElementName(nPart, nModelId);
        // Find by a plain name looks only at direct children, so a node built earlier for the same
        // model is reused.
        Transform part = root.transform.Find(name);
        if (part == null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = root.transform;
            go.transform.localPosition = Vector3.zero;
            part = go.transform;
        }
        part.gameObject.SetActive(true);
    }
}
