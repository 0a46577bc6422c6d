/// <summary>
/// Offers the hero or pet bundle once a session when its screen opens, unless it is already bought.
/// </summary>
public class ShowGiftBox
{
    public static ShowGiftBox self = new ShowGiftBox();

    bool[] isShown = new bool[2];

    public void beShowGiftBox(GiftBoxPathEnum path)
    {
        bool isRole = path == GiftBoxPathEnum.Path_RoleChose;
        if (isShown[(int)path] || (isRole ? DataManager.Instance.isBuyQuanJueSeLiBao : DataManager.Instance.isBuyAllPet()))
        {
            return;
        }
        isShown[(int)path] = true;
        UIManager.Instance.OpenUI(EnumUIType.PanelGift);
        // Page 5 is the full hero bundle, page 3 the pet bundle.
        UIManager.Instance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(isRole ? 5 : 3);
    }
}
