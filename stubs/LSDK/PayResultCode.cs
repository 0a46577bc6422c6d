// Stand-in for the LSDK billing SDK's result codes; the stand-in purchase call answers one of them.
namespace LSDK
{
    public enum PayResultCode
    {
        Success,
        Failed
    }
}
