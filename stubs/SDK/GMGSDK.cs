// Stand-in for the publisher SDK's VIP report: logs the flag instead of sending it.
using UnityEngine;

namespace GMGSDK
{
    public class GMGSDK
    {
        public static void SetIsVIP(bool isVIP)
        {
            Debug.Log("GMGSDK: SetIsVIP " + isVIP);
        }
    }
}
