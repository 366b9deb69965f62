/*
 * Base of a full-screen scene. Awake calls OnAwake, which subclasses use for their one-time binding.
 * SceneManager activates the scene and calls OnShowScene with the push/replace parameter, and calls
 * OnHideScene before it deactivates it.
 */
using UnityEngine;

namespace Belsaro
{
	public class UIScene : MonoBehaviour
	{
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

		public virtual void OnShowScene(object param = null)
		{
		}

		public virtual void OnHideScene()
		{
		}
	}
}
