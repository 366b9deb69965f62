/*
 * RectTransform helpers: the root canvas a view is drawn on (the topmost Canvas among itself and its
 * parents, whose rect is the screen) and the camera that draws that canvas.
 */
using UnityEngine;

namespace Belsaro
{
	public static class RectTransformEx
	{
		public static Canvas GetCanvas(this RectTransform rt)
		{
			Canvas root = null;
			for (Transform t = rt; t != null; t = t.parent)
			{
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null)
				{
					root = canvas;
				}
			}
			return root;
		}

		public static Camera GetUICamera(this RectTransform rt)
		{
			Canvas canvas = rt.GetCanvas();
			return canvas != null ? canvas.worldCamera : null;
		}
	}
}
