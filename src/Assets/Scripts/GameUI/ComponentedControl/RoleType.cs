// Role limits of items (ItemBase.limitrole, one bit per role type).
public enum RoleType
{
    // Every role may use the item (all four role bits).
    ROLE_COMMON = 15,
}
