/*
 * Builds asset paths by putting a relative name into a fixed folder and extension. For example,
 * "Shop/Main" becomes Assets/BundleRes/UIPrefabs/Shop/Main.prefab.
 */
namespace Belsaro
{
	public static class PathUtils
	{
		public static string GetUIPrefabPath(string remainingName)
		{
			return $"Assets/BundleRes/UIPrefabs/{remainingName}.prefab";
		}

		public static string GetPrefabPath(string remainingName)
		{
			return $"Assets/BundleRes/Prefabs/{remainingName}.prefab";
		}

		public static string GetTexturePath(string remaining)
		{
			return $"Assets/BundleRes/Textures/{remaining}.png";
		}
	}
}
