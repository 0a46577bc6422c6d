// Stand-in for the analytics SDK's page log: writes the line to the log instead of sending it.
using UnityEngine;

public class Logment
{
    public static readonly Logment Instance = new Logment();

    public void SetPageLog(bool isOpen, string page, string button, string fromPage)
    {
        Debug.Log("Logment: " + page + " / " + button + " (from " + fromPage + ", open " + isOpen + ")");
    }
}
