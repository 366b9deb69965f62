/*
 * Base of a dialog. Awake calls OnAwake. OnShowDialog keeps the parameter in _show_param (dynamic, so
 * a subclass can read the members of the anonymous object it was given), activates the dialog and
 * calls OnShow; OnHideDialog deactivates it. CloseDialog takes it out of PopUpManager, which hides it.
 */
using UnityEngine;

namespace Belsaro
{
	public class UIDialog : MonoBehaviour
	{
		protected dynamic _show_param;

		public RectTransform rectTransform => transform as RectTransform;

		protected virtual void Awake()
		{
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnShow()
		{
		}

		public virtual void OnShowDialog(object param = null)
		{
			_show_param = param;
			gameObject.SetActive(true);
			OnShow();
		}

		public virtual void OnHideDialog()
		{
			gameObject.SetActive(false);
		}

		public virtual void CloseDialog()
		{
			PopUpManager.Instance.RemovePopUp(this);
		}

		public bool IsShow()
		{
			return gameObject.activeSelf;
		}
	}
}
