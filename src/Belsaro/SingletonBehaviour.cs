/*
 * Single shared instance of a MonoBehaviour. The first access takes the one already in the scene, or
 * adds a new one on a new GameObject named after T, and then runs Initialize once. It does not use
 * Awake, since a subclass (GameRunner) declares its own. When the Awake of a newly added component
 * reaches Instance itself, that inner access finds the component, and the outer one keeps it.
 */
using UnityEngine;

namespace Belsaro
{
	public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					T found = FindObjectOfType<T>();
					if (found == null)
					{
						found = new GameObject(typeof(T).Name).AddComponent<T>();
					}
					if (_instance == null)
					{
						_instance = found;
						_instance.Initialize();
					}
				}
				return _instance;
			}
		}

		public static T getInstance()
		{
			return Instance;
		}

		public static T FromInstance()
		{
			return Instance;
		}

		/// <summary>
		/// Runs once, right after the instance is found or made.
		/// </summary>
		public virtual void Initialize()
		{
		}
	}
}
