/*
 * Outline effect for Text labels; the game only turns it on and off.
 */
using UnityEngine.UI;

namespace Belsaro
{
	public class BetterOutline : Outline
	{
	}
}
