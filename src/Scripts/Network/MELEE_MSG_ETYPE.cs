// Event types of the melee arena event (196), in MELEE_MSG_PRAMATERS.EMMPT_ETYPE.
public enum MELEE_MSG_ETYPE : byte
{
    EMMET_ONECOUNTSTART = 0,    // count down to the start
    EMMET_PLAYERJOIN = 1,
    EMMET_ROOMCLOSE = 2,        // the fights start
    EMMET_GAMEOVER = 3,         // champion of a rule
    EMMET_GOTOPRESS = 4,        // a fight begins
    EMMET_RESULTPRESS = 5,      // a fight's result
    EMMET_ANNOUNCE = 6,         // the owner gave up
}
