// Parameter keys of the Nian player status (NianController.ProcessOpNian).
public enum OP_NIAN_ARG : byte
{
    OP_NIAN_ARG_STATE,
    NIAN_ARG_CD_TO_START_SEC,
    NIAN_ARG_CD_TO_START_OBJ_ID,
}
