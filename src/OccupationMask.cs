// Occupations as HeroAttrData reads them: the role type (1-4) the hero's attributes are set up with.
public enum OccupationMask
{
    OCC_MASK_FIRST = 1,
    OCC_MASK_SECOND = 2,
    OCC_MASK_FORTH = 4,
}
