// Stand-in for the DOTween asset: only the namespace is used. The "[DOTween]" object is a scene object.
namespace DG.Tweening
{
	public static class DOTween { }
}
