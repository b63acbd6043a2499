// Stand-in for the DOTween library: src only imports the namespace DG.Tweening, so it holds one marker type.
namespace DG.Tweening
{
    public static class DOTween { }
}
