/*
 * An item of a FoldingScrollRect: its object, the LayoutElement whose preferred height the list sets,
 * whether it may expand, its set-up when added, and the notice that it came into or went out of view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsaro
{
	public interface IFoldingScrollItem
	{
		GameObject gameObject { get; }

		LayoutElement layoutElement { get; }

		bool isExpandable { get; }

		void InitializeScrollItem(int index, bool folded, FoldingScrollRect owner);

		void OnVisibleStateChanged(bool isVisible);
	}
}
