/*
 * Holds fixed strings for object tags, scene names and an asset bundle file suffix as internal
 * constants, so code in the same assembly can refer to them by name instead of repeating the
 * literals.
 */
using System;

 
 
static internal class StringDefine
{
    //tag
    internal  const String PLAYER_TAG 						= "Player";
    internal  const String ENEMY_TAG  						= "Enemy";
    internal  const String OBSTRUCT_TAG 					= "Obstruct";
    internal  const String CANBREAK_TAG 					= "CanBreak";
    internal  const String DROPITEM_TAG 					= "DropItem";
    internal  const String DROPGOLD_TAG 					= "DropGold";

    //Level
    internal  const String LEVEL_START						= "Ayala";
    internal  const String LEVEL_LOAD						= "Loading";
    internal  const String LEVEL_LAND						= "landingroom";
    internal  const String LEVEL_GAMESCENE					= "GameScene";
    internal  const String LEVEL_LOAD_ADD					= "LoadAddScene";
	/// <summary>
	/// Each value here is compared as an exact string, so any change to its spelling or case makes
	/// it a different name.
	/// </summary>
	internal  const String LEVEL_PUB_ZONE					= "PublicZone_new";

	//AssetBundle
    internal  const String ASSETBUNDLE_SUFNAME				= ".assetBundle";
    

}
