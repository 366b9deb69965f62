/*
 * Loads a set of views before the game starts. Subclasses register UI prefabs with the component each
 * view class adds (addUIPrefab) and plain prefabs to preload (addPrefab). LoadModules loads one entry
 * a frame and reports progress 0..1: each UI prefab is instantiated, named after its file, given its
 * component while active (so its Awake/OnAwake runs and sets its static Instance), then deactivated
 * and kept in the hide layer; plain prefabs are only loaded into AssetManager. onFinished runs after
 * the last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
	public abstract class AssetLoaderManagerBase
	{
		private readonly List<KeyValuePair<string, Type>> _ui_prefabs = new List<KeyValuePair<string, Type>>();
		private readonly List<string> _prefabs = new List<string>();

		protected void addUIPrefab(string name, Type componentType)
		{
			_ui_prefabs.Add(new KeyValuePair<string, Type>(name, componentType));
		}

		protected void addPrefab(string name)
		{
			_prefabs.Add(name);
		}

		public void LoadModules(Action onFinished, Action<float> onProgress)
		{
			AssetManager.Instance.StartCoroutine(_LoadModules(onFinished, onProgress));
		}

		private IEnumerator _LoadModules(Action onFinished, Action<float> onProgress)
		{
			int total = _ui_prefabs.Count + _prefabs.Count;
			int loaded = 0;
			foreach (KeyValuePair<string, Type> entry in _ui_prefabs)
			{
				GameObject prefab = AssetManager.Instance.loadSync<GameObject>(PathUtils.GetUIPrefabPath(entry.Key));
				GameObject go = UnityEngine.Object.Instantiate(prefab);
				go.name = entry.Key.Substring(entry.Key.LastIndexOf('/') + 1);
				if (go.GetComponent(entry.Value) == null)
				{
					go.AddComponent(entry.Value);
				}
				go.SetActive(false);
				go.transform.SetParent(LayerManager.Instance.getLayer(LayerType.HIDE).transform, false);
				loaded++;
				onProgress((float)loaded / total);
				yield return null;
			}
			foreach (string name in _prefabs)
			{
				AssetManager.Instance.loadSync<GameObject>(PathUtils.GetPrefabPath(name));
				loaded++;
				onProgress((float)loaded / total);
				yield return null;
			}
			onFinished();
		}
	}
}
