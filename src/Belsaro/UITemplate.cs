/*
 * Base of a reusable part of a view (pages, list items, flows). Awake calls OnAwake. SetVisible(true)
 * activates it and calls OnShow every time; SetVisible(false) deactivates it and then calls OnHide
 * when it had been shown, so a page that was never shown does not undo what OnShow would have done.
 */
using UnityEngine;

namespace Belsaro
{
	public class UITemplate : MonoBehaviour
	{
		private bool _shown;

		public RectTransform rectTransform => transform as RectTransform;

		protected virtual void Awake()
		{
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnShow()
		{
		}

		protected virtual void OnHide()
		{
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
			if (visible)
			{
				_shown = true;
				OnShow();
			}
			else if (_shown)
			{
				_shown = false;
				OnHide();
			}
		}
	}
}
