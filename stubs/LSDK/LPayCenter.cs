// Stand-in for the LSDK billing SDK's purchase call: takes no payment; logs and answers the set code, Failed (unpaid) unless a test set another.
using System;
using UnityEngine;

namespace LSDK
{
    public static class LPayCenter
    {
        private static PayResultCode answer = PayResultCode.Failed;

        public static void Pay(LPayItem item, Action<PayResult> onResult)
        {
            Debug.Log("LPayCenter: pay " + item.itemId + " (" + item.priceInRMB + " RMB) -> " + answer);
            PayResult result = new PayResult();
            result.code = answer;
            onResult(result);
        }

        /// <summary>Tests only: every later purchase answers this code. Tests set it back to Failed when done.</summary>
        internal static void SetAnswerForTest(PayResultCode code)
        {
            answer = code;
        }
    }
}
