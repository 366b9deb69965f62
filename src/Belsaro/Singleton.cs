/*
 * Single shared instance of a plain class. The first Instance, getInstance() or FromInstance() call
 * runs new T(), so work done in the constructor happens at first use; later calls return the same
 * object. Subclasses reach the three statics through inheritance (e.g. LayerManager.Instance).
 */
namespace Belsaro
{
	public class Singleton<T> where T : class, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}

		public static T getInstance()
		{
			return Instance;
		}

		public static T FromInstance()
		{
			return Instance;
		}
	}
}
