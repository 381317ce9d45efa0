
/// <summary>
/// A lazily created singleton holding tutorial progress. It keeps one status flag for each
/// TeachingStage below TeachingStage_Max, the current stage (which starts at the Max value) and
/// several booleans. clear() resets only the per-stage status array and leaves every other flag as
/// it was.
/// </summary>
public class UITeachingData
{
    private static UITeachingData mInstance = null;
    public static UITeachingData instance
    { 
        get {
            if (mInstance == null)
            {
                mInstance = new UITeachingData();
            }
            return mInstance;
        }

    }
    
    public bool[] TeachingStatus = new bool[(int)(TeachingStage.TeachingStage_Max)];
    public bool StartTeachingFlag=false;
    public bool TeachingFightFlag = false;
    public bool IsNeedTeaching = false;
    public TeachingStage curTeachingStage = TeachingStage.TeachingStage_Max;
    public bool FindNpcFlag=false;
    public bool firstIntoGame = true;
    public bool isCanOpenBackPack = true;
    public bool[] TeachingStageFlag;
    
    public void clear()
    {
        for (int i = 0;i < (int)(TeachingStage.TeachingStage_Max);i ++ )
        {
            this.TeachingStatus[i] = false;
        }
    }
}
