/*
 * Stack of open dialogs. AddPopUp gives each dialog its own depth under GUIRoot/PopupUIRoot, named
 * "Depth_<n>" (n counts from 1 at the bottom of the stack), holding a full-size "Image_back" and then
 * the dialog, and shows the dialog with param. The back image blocks what lies below; it is dimmed
 * when showBackImage and, when closeWhenClickBack, tapping it closes the dialog. A dialog added again
 * moves to a new top depth. Closed dialogs go back to the hide layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belsaro
{
	public class PopUpManager : Singleton<PopUpManager>
	{
		private const int DEPTH_SORTING_STEP = 10;

		private readonly List<PopUpLayerData> _layers = new List<PopUpLayerData>();

		/// <summary>
		/// showAnim and smooth_time are taken as callers pass them; no dialog here is animated in.
		/// </summary>
		public void AddPopUp(UIDialog dialog, bool showBackImage = false, object param = null, bool closeWhenClickBack = false, bool showAnim = false, float smooth_time = 0f)
		{
			PopUpLayerData old = _layers.Find(l => l.dialog == dialog);
			if (old != null)
			{
				_layers.Remove(old);
			}

			LayerManager layers = LayerManager.Instance;
			int depth = _layers.Count + 1;
			PopUpLayerData data = new PopUpLayerData();
			data.dialog = dialog;
			data.depth_ui_root = layers.createDepthRoot("Depth_" + depth, layers.getLayer(LayerType.POPUP).transform, 100 + depth * DEPTH_SORTING_STEP);

			GameObject back = new GameObject("Image_back", typeof(RectTransform));
			RectTransform backRect = back.GetComponent<RectTransform>();
			backRect.SetParent(data.depth_ui_root.transform, false);
			backRect.anchorMin = Vector2.zero;
			backRect.anchorMax = Vector2.one;
			backRect.sizeDelta = Vector2.zero;
			Image image = back.AddComponent<Image>();
			image.color = new Color(0f, 0f, 0f, showBackImage ? 0.7f : 0f);
			if (closeWhenClickBack)
			{
				back.AddComponent<Button>().onClick.AddListener(dialog.CloseDialog);
			}

			dialog.transform.SetParent(data.depth_ui_root.transform, false);
			if (old != null)
			{
				Object.Destroy(old.depth_ui_root.gameObject);
			}
			_layers.Add(data);
			dialog.OnShowDialog(param);
		}

		/// <summary>
		/// Hides the dialog and, when it is open here, removes its depth. UIDialog.CloseDialog calls it.
		/// </summary>
		public void RemovePopUp(UIDialog dialog)
		{
			dialog.OnHideDialog();
			PopUpLayerData data = _layers.Find(l => l.dialog == dialog);
			if (data == null)
			{
				return;
			}
			_layers.Remove(data);
			LayerManager.Instance.addToLayer(dialog, LayerType.HIDE);
			Object.Destroy(data.depth_ui_root.gameObject);
		}

		public void RemoveAllPopUp()
		{
			for (int i = _layers.Count - 1; i >= 0; i--)
			{
				_layers[i].dialog.CloseDialog();
			}
		}

		public bool IsAnyDialogDisplaying()
		{
			return _layers.Count > 0;
		}

		public PopUpLayerData GetTopLayerData()
		{
			return _layers.Count > 0 ? _layers[_layers.Count - 1] : null;
		}
	}
}
