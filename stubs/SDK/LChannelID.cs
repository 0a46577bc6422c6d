// Stand-in for the SDK's channel flags: this build is on no carrier channel.
public static class LChannelID
{
    public static bool IsCU = false;
}
