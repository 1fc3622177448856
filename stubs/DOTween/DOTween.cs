// Stand-in for DG.Tweening.DOTween (DOTween is not available here).
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
