// Map function types compared with Hero.GetGameMapType() (values of MAP_TYPE).
public enum MapFT
{
    // The system team (team system) plays story maps: a team made there is kept only there.
    MapFT_ReleaseTeamMap = (int)MAP_TYPE.MAP_STORY,
}
