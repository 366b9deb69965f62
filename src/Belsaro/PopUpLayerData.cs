/*
 * One open popup: the dialog and the depth root under GUIRoot/PopupUIRoot that holds its back image
 * and the dialog itself.
 */
namespace Belsaro
{
	public class PopUpLayerData
	{
		public UIDialog dialog;
		public DepthUIRoot depth_ui_root;
	}
}
