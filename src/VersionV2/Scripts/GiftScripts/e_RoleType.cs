// Role classes (Hero.RoleType); a gift pack's action holds one gift per class in
// param1..param4 in this order (FirstConsumptionData.load switches on 1..4 the same way).
public enum e_RoleType
{
    ROLE_BEGINNER = 1,
    ROLE_MAGE = 2,
    ROLE_WARRIOR = 3,
    ROLE_ARCHER = 4,
}
