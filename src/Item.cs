using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward slot: the item's icon and count (a negative count hides the number).
/// </summary>
public class Item : MonoBehaviour
{
    public Image imgIcon;
    public Text textNum;

    public void SetInit(ItemIdEnum itemId, int num)
    {
        imgIcon.sprite = Resources.Load<Sprite>("ItemIcon/" + itemId);
        textNum.gameObject.SetActive(num >= 0);
        textNum.text = "x" + num;
    }
}
