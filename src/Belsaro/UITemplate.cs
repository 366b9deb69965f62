/*
 * Base of a reusable part of a view (pages, list items, flows). Awake calls OnAwake. SetVisible(true)
 * activates it and calls OnShow every time; SetVisible(false) deactivates it and then calls OnHide.
 */
using UnityEngine;

namespace Belsaro
{
	public class UITemplate : MonoBehaviour
	{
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
				OnShow();
			}
			else
			{
				OnHide();
			}
		}
	}
}
