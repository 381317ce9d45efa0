// States of a Nian (New-Year monster) game, sent under OP_NIAN_ARG.OP_NIAN_ARG_STATE.
public enum OP_NIAN_STATE : byte
{
    WAIT_START,
    GAMEPLAY,
    GAMEOVER,
    GAMEENDING,
}
