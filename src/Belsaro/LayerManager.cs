/*
 * Builds the GUI hierarchy and puts views into its layers. resetLayers makes:
 *   GUIRoot/UICamera
 *   GUIRoot/SceneUIRoot                       (LayerType.Scene)
 *   GUIRoot/PopupUIRoot                       (LayerType.POPUP, PopUpManager adds one depth a dialog)
 *   GUIRoot/OverrideUIRoot/Float Layer        (LayerType.FLOAT)
 *   GUIRoot/OverrideUIRoot/Guide Layer        (LayerType.GUIDE)
 *   GUIRoot/OverrideUIRoot/Stop Events Layer  (LayerType.STOP_EVENTS)
 *   GUIRoot/OverrideUIRoot/Hide Layer         (LayerType.HIDE, inactive)
 *   GUIRoot/MonsterFields2D                   (holder of the monster render fields)
 * Each layer is a canvas of the screen's size drawn by the one UI camera, in the order above.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
	public class LayerManager : Singleton<LayerManager>
	{
		private readonly Dictionary<LayerType, DepthUIRoot> _layers = new Dictionary<LayerType, DepthUIRoot>();
		private Camera _ui_camera;

		public void resetLayers()
		{
			_layers.Clear();
			GameObject root = new GameObject("GUIRoot");
			_ui_camera = new GameObject("UICamera").AddComponent<Camera>();
			_ui_camera.transform.SetParent(root.transform, false);

			_layers[LayerType.Scene] = createDepthRoot("SceneUIRoot", root.transform, 0);
			_layers[LayerType.POPUP] = createDepthRoot("PopupUIRoot", root.transform, 100);
			Transform overrideRoot = new GameObject("OverrideUIRoot").transform;
			overrideRoot.SetParent(root.transform, false);
			_layers[LayerType.FLOAT] = createDepthRoot("Float Layer", overrideRoot, 200);
			_layers[LayerType.GUIDE] = createDepthRoot("Guide Layer", overrideRoot, 300);
			_layers[LayerType.STOP_EVENTS] = createDepthRoot("Stop Events Layer", overrideRoot, 400);
			_layers[LayerType.HIDE] = createDepthRoot("Hide Layer", overrideRoot, 0);
			_layers[LayerType.HIDE].gameObject.SetActive(false);
			new GameObject("MonsterFields2D").transform.SetParent(root.transform, false);
		}

		/// <summary>
		/// Makes a canvas root drawn by the UI camera; PopUpManager also uses it for each popup depth.
		/// </summary>
		public DepthUIRoot createDepthRoot(string name, Transform parent, int sortingOrder)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.SetParent(parent, false);
			rt.sizeDelta = new Vector2(Screen.width, Screen.height);
			Canvas canvas = go.AddComponent<Canvas>();
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = _ui_camera;
			canvas.overrideSorting = true;
			canvas.sortingOrder = sortingOrder;
			DepthUIRoot layer = go.AddComponent<DepthUIRoot>();
			layer.uiCamera = _ui_camera;
			return layer;
		}

		public void addToLayer(Component view, LayerType type)
		{
			view.transform.SetParent(getLayer(type).transform, false);
		}

		public DepthUIRoot getLayer(LayerType type)
		{
			return _layers[type];
		}

		public Camera getLayerCamera(LayerType type)
		{
			return getLayer(type).uiCamera;
		}
	}
}
