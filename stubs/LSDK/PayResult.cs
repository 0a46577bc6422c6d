// Stand-in for the LSDK billing SDK's purchase result: holds only the code that LPayCenter answers.
namespace LSDK
{
    public class PayResult
    {
        public PayResultCode code;
    }
}
