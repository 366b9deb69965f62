/*
 * Base of a layout group whose children are prepared for their entrance animation: each child that
 * appears under it is handed once to _addAnimationChild, where a subclass sets the child's starting
 * state. _clearData forgets the children seen; it runs when the group is disabled, so the children
 * are handed over again the next time it shows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
	public class AnimLayoutGroupBase : MonoBehaviour
	{
		private readonly List<Transform> _animation_children = new List<Transform>();

		protected virtual void LateUpdate()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!_animation_children.Contains(child))
				{
					_addAnimationChild(child);
				}
			}
		}

		protected virtual void OnDisable()
		{
			_clearData();
		}

		protected virtual void _clearData()
		{
			_animation_children.Clear();
		}

		protected virtual void _addAnimationChild(Transform child)
		{
			_animation_children.Add(child);
		}
	}
}
