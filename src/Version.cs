// Build flags (the review-build switches are off in this build) and the current selection screen.
public class Version : Singleton<Version>
{
    public static Version Instance
    {
        get { return mInstance; }
    }

    public bool hadPassMain;
    public bool IsApply = false;
    public bool IsApply2 = false;
    public EnumUIType curUIType;

    // A review build skips the screen after the given step; this build skips none.
    public bool Jump(int step)
    {
        return false;
    }
}
