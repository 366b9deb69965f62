/*
 * GameObject helpers: get-or-add a component, set the active state only when it differs, destroy
 * an object that is still alive.
 */
using UnityEngine;

namespace Belsaro
{
	public static class GameObjectEx
	{
		public static T AddComponentIfNeeded<T>(this GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			if (component == null)
			{
				component = go.AddComponent<T>();
			}
			return component;
		}

		public static void SetActiveIfNeeded(this GameObject go, bool active)
		{
			if (go.activeSelf != active)
			{
				go.SetActive(active);
			}
		}

		public static void DestroyIfNeed(this GameObject go)
		{
			if (go != null)
			{
				Object.Destroy(go);
			}
		}
	}
}
