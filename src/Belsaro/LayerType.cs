/*
 * The UI layers LayerManager builds under GUIRoot, from the bottom up; HIDE holds inactive views.
 */
namespace Belsaro
{
	public enum LayerType
	{
		Scene,
		POPUP,
		FLOAT,
		GUIDE,
		STOP_EVENTS,
		HIDE,
	}
}
