/// <summary>
/// Holds the first sprite skill slot number, 1, and the end value, 10.
/// </summary>
internal static class SpriteSkillSlotID
{
    internal const int SPRITE_SKILL_SLOT1 = 1;
    internal const int SPRITE_SKILL_END = 10;
}
