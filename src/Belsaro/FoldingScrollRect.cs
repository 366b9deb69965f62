/*
 * Vertical scroll list of cards that fold to itemHeightFolded or expand to itemHeightExpanded.
 * AddItem puts an item into the content at an index and lets it set itself up. ExpandAllItems sets
 * every expandable item to the expanded height, FoldAllItems every item to the folded height, and
 * both scroll the focused item to the top; ExpandItem expands one item. After each frame, items are
 * told when their row comes into or goes out of the viewport (rows stacked from the content top with
 * the content's VerticalLayoutGroup spacing).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belsaro
{
	public class FoldingScrollRect : ScrollRect
	{
		public float itemHeightFolded = 125f;
		public float itemHeightExpanded;

		private readonly List<IFoldingScrollItem> _items = new List<IFoldingScrollItem>();
		private readonly Dictionary<IFoldingScrollItem, bool> _item_visible = new Dictionary<IFoldingScrollItem, bool>();

		public void AddItem(IFoldingScrollItem item, int index, bool folded)
		{
			_items.Remove(item);
			_items.Insert(Mathf.Min(index, _items.Count), item);
			Transform t = item.gameObject.transform;
			t.SetParent(content, false);
			t.SetSiblingIndex(index);
			item.InitializeScrollItem(index, folded, this);
		}

		public void ExpandAllItems(IFoldingScrollItem focus)
		{
			foreach (IFoldingScrollItem item in _items)
			{
				if (item.isExpandable)
				{
					_SetHeight(item, itemHeightExpanded);
				}
			}
			_ScrollToTop(focus);
		}

		public void FoldAllItems(IFoldingScrollItem focus)
		{
			foreach (IFoldingScrollItem item in _items)
			{
				_SetHeight(item, itemHeightFolded);
			}
			_ScrollToTop(focus);
		}

		public void ExpandItem(IFoldingScrollItem item)
		{
			_SetHeight(item, itemHeightExpanded);
		}

		public VerticalLayoutGroup GetContentVerticalLayoutGroup()
		{
			return content.GetComponent<VerticalLayoutGroup>();
		}

		private void LateUpdate()
		{
			RectTransform view = viewport != null ? viewport : (RectTransform)transform;
			float viewTop = content.anchoredPosition.y;
			float viewBottom = viewTop + view.rect.height;
			float top = 0f;
			foreach (IFoldingScrollItem item in _items)
			{
				float bottom = top + _GetHeight(item);
				bool visible = item.gameObject.activeSelf && bottom > viewTop && top < viewBottom;
				bool wasVisible;
				if (!_item_visible.TryGetValue(item, out wasVisible) || wasVisible != visible)
				{
					_item_visible[item] = visible;
					item.OnVisibleStateChanged(visible);
				}
				top = bottom + _GetSpacing();
			}
		}

		private void _ScrollToTop(IFoldingScrollItem focus)
		{
			float top = 0f;
			foreach (IFoldingScrollItem item in _items)
			{
				if (item == focus)
				{
					break;
				}
				top += _GetHeight(item) + _GetSpacing();
			}
			content.anchoredPosition = new Vector2(content.anchoredPosition.x, top);
		}

		private float _GetSpacing()
		{
			VerticalLayoutGroup layout = GetContentVerticalLayoutGroup();
			return layout != null ? layout.spacing : 0f;
		}

		private static float _GetHeight(IFoldingScrollItem item)
		{
			return item.layoutElement != null ? item.layoutElement.preferredHeight : 0f;
		}

		private static void _SetHeight(IFoldingScrollItem item, float height)
		{
			if (item.layoutElement != null)
			{
				item.layoutElement.preferredHeight = height;
			}
		}
	}
}
