/*
 * Stack of full-screen UIScenes under GUIRoot/SceneUIRoot. Showing a scene puts it in the scene layer,
 * activates it and calls OnShowScene(param); hiding one calls OnHideScene and deactivates it.
 * pushScene hides the current scene when hidePrevious and keeps it below; replaceScene hides the
 * current scene and takes it off the stack. In the global namespace: callers also import
 * UnityEngine.SceneManagement.
 */
using System.Collections.Generic;
using Belsaro;

public class SceneManager : Singleton<SceneManager>
{
	private readonly List<UIScene> _scenes = new List<UIScene>();

	public void pushScene(UIScene scene, object param = null, bool hidePrevious = true)
	{
		if (hidePrevious && _scenes.Count > 0)
		{
			_hideScene(_scenes[_scenes.Count - 1]);
		}
		_scenes.Add(scene);
		_showScene(scene, param);
	}

	public void replaceScene(UIScene scene, object param = null)
	{
		if (_scenes.Count > 0)
		{
			_hideScene(_scenes[_scenes.Count - 1]);
			_scenes.RemoveAt(_scenes.Count - 1);
		}
		_scenes.Add(scene);
		_showScene(scene, param);
	}

	private void _showScene(UIScene scene, object param)
	{
		LayerManager.Instance.addToLayer(scene, LayerType.Scene);
		scene.gameObject.SetActive(true);
		scene.OnShowScene(param);
	}

	private void _hideScene(UIScene scene)
	{
		scene.OnHideScene();
		scene.gameObject.SetActive(false);
	}
}
