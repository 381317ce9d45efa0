namespace Cloud
{
    // Talent categories compared with TalentBase.TalentType.
    public static class ETalentCategory
    {
        // Skills learnt by reading a skill book, not bought with gold in the skill panel.
        public const int ETC_Talent_Item_Special = 1003;
    }
}
