// Stand-in for DOTween (DG.Tweening): Ease, the easing curves the stand-in knows.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad
    }
}
