// Indexes into IconSet.m_AtlasData.
public enum AtlasID
{
    KiteSkill = 23,
}
