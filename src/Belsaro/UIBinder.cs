/*
 * Finds the parts of a view by GameObject name. GetUIComponent searches the binder's descendants in
 * hierarchy order; a child that has its own UIBinder can itself be found, but the names below it
 * belong to that binder and are not searched. A missing name or component logs an error naming the
 * key and gives null.
 */
using UnityEngine;

namespace Belsaro
{
	public class UIBinder : MonoBehaviour
	{
		/// <summary>
		/// Callers pass required = true for most keys; the lookup and its error are the same either way.
		/// </summary>
		public T GetUIComponent<T>(string key, bool required = false) where T : Component
		{
			Transform node = _find(transform, key);
			T component = node != null ? node.GetComponent<T>() : null;
			if (component == null)
			{
				Debug.LogError($"[UIBinder] {gameObject.name}: no {typeof(T).Name} bound to key \"{key}\".");
			}
			return component;
		}

		private static Transform _find(Transform parent, string key)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name == key)
				{
					return child;
				}
				if (child.GetComponent<UIBinder>() == null)
				{
					Transform found = _find(child, key);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}
	}
}
