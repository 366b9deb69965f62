/*
 * The generated binders import Belsaro.Animation.Tweening; the game uses none of the framework's
 * tweens, so the namespace holds only this marker.
 */
namespace Belsaro.Animation.Tweening
{
	public static class TweeningMarker
	{
	}
}
