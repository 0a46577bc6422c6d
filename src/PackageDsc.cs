using UnityEngine.UI;

/// <summary>
/// Describes a gift package under its title; closes from its button or the back key.
/// </summary>
public class PackageDsc : PanelClose
{
    public Text textTitle;

    public void Init(string title)
    {
        textTitle.text = title;
    }
}
