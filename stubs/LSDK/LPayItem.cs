// Stand-in for the LSDK billing SDK's priced item: a plain holder of the id and prices read from the game's config.
namespace LSDK
{
    public class LPayItem
    {
        public string itemId;
        public float priceInRMB;
        public int priceInDiamond;
    }
}
