/*
 * Layout group that sets each newly added animated child's CanvasGroup alpha to alpha_default;
 * children without a CanvasGroup keep their own.
 */
using UnityEngine;
namespace Belsaro
{
	public class AnimLayoutGroupAlpha : AnimLayoutGroupBase
	{
		public float alpha_default;
		protected override void _clearData()
		{
			base._clearData();
		}
		protected override void _addAnimationChild(Transform child)
		{
			base._addAnimationChild(child);
			CanvasGroup alpha = child.GetComponent<CanvasGroup>();
			if (alpha != null)
			{
				alpha.alpha = alpha_default;
			}
		}
	}
}
