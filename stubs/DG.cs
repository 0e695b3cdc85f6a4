// Stand-in for the DOTween plug-in: three files say `using DG.Tweening;` and call nothing of it.
namespace DG.Tweening
{
	static class DOTween
	{
	}
}
