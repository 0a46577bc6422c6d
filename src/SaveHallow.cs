/// <summary>
/// Saved state of one hallow: owned or not.
/// </summary>
[System.Serializable]
public class SaveHallow
{
    public bool isHave;
}
