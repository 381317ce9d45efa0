// Sides of a player in a room (Player.PGroup); the values are the Health groups they are shown with (eHealthGroup).
public enum PGroup
{
    GROUP_RED = 2,  // eHealthGroup.EPG_GROUPA
    GROUP_BLUE = 3, // eHealthGroup.EPG_GROUPB
}
