/*
 * Pool of copies of one template GameObject, handed out as their component T. The first template set
 * is kept, since every copy's OnAwake sets it again. Spawn reuses a despawned copy or instantiates
 * the template, puts it under the given parent and activates it. Despawn deactivates a copy (a null
 * one: nothing) and keeps it for reuse, under the given parent or else the pool root; the list form
 * does this for each and clears the list. DespawnToHideLayer keeps it under the hide layer instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
	public class GameObjectPool<T> where T : Component
	{
		private GameObject _template;
		private readonly Transform _pool_root;
		private readonly List<T> _despawned = new List<T>();

		public GameObjectPool(Transform poolRoot = null)
		{
			_pool_root = poolRoot;
		}

		public void SetTemplatePrefab(GameObject template)
		{
			if (_template == null)
			{
				_template = template;
			}
		}

		public T Spawn(Transform parent = null)
		{
			T item;
			if (_despawned.Count > 0)
			{
				item = _despawned[_despawned.Count - 1];
				_despawned.RemoveAt(_despawned.Count - 1);
				item.transform.SetParent(parent, false);
			}
			else
			{
				item = Object.Instantiate(_template, parent).GetComponent<T>();
			}
			item.gameObject.SetActive(true);
			return item;
		}

		public void Despawn(T item, Transform parent = null)
		{
			if (item == null) return;
			item.gameObject.SetActive(false);
			Transform root = parent != null ? parent : _pool_root;
			if (root != null)
			{
				item.transform.SetParent(root, false);
			}
			_despawned.Add(item);
		}

		public void Despawn(List<T> items, Transform parent = null)
		{
			foreach (T item in items)
			{
				Despawn(item, parent);
			}
			items.Clear();
		}

		/// <summary>
		/// Called from an item's own OnHide, so it does not hide the item again.
		/// </summary>
		public void DespawnToHideLayer(T item)
		{
			item.gameObject.SetActive(false);
			item.transform.SetParent(LayerManager.Instance.getLayer(LayerType.HIDE).transform, false);
			_despawned.Add(item);
		}
	}
}
