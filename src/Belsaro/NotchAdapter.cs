/*
 * Tells whether the screen has a notch: the safe area is shorter than the screen. The desktop's safe
 * area is the whole screen, so there it is false.
 */
using UnityEngine;

namespace Belsaro
{
	public static class NotchAdapter
	{
		public static bool HasNotch()
		{
			return Screen.safeArea.height < Screen.height;
		}
	}
}
