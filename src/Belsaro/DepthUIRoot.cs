/*
 * Marks the root of a UI layer or of one popup depth and names the camera that draws it.
 */
using UnityEngine;

namespace Belsaro
{
	public class DepthUIRoot : MonoBehaviour
	{
		public Camera uiCamera;
	}
}
