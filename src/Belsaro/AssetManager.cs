/*
 * Loads assets by full path ("Assets/BundleRes/...") through the editor asset database and keeps each
 * loaded asset by path, so later loads and GetAsset return the same object.
 */
using System.Collections.Generic;
using UnityEditor;
using UnityEngine;

namespace Belsaro
{
	public class AssetManager : SingletonBehaviour<AssetManager>
	{
		private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// <summary>
		/// loadMode is taken as callers pass it (0); every load here is synchronous from the database.
		/// </summary>
		public T loadSync<T>(string path, int loadMode = 0) where T : Object
		{
			Object asset;
			if (!_assets.TryGetValue(path, out asset) || !(asset is T))
			{
				asset = AssetDatabase.LoadAssetAtPath<T>(path);
				_assets[path] = asset;
			}
			return asset as T;
		}

		public Object loadSync(string path, int loadMode = 0)
		{
			return loadSync<Object>(path, loadMode);
		}

		/// <summary>
		/// The asset loaded before, or a load of it now.
		/// </summary>
		public T GetAsset<T>(string path) where T : Object
		{
			return loadSync<T>(path);
		}
	}
}
