/*
 * Gives a view the sprites of one atlas by name. Without an atlas set, every name gives null.
 */
using UnityEngine;
using UnityEngine.U2D;

namespace Belsaro
{
	public class SpriteAtlasHelper : MonoBehaviour
	{
		public SpriteAtlas atlas;

		public Sprite GetSprite(string name)
		{
			return atlas != null ? atlas.GetSprite(name) : null;
		}
	}
}
