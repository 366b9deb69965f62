/*
 * An object that lives on its own so code outside any MonoBehaviour can start coroutines on it.
 */
namespace Belsaro
{
    public class CoroutineRunner : SingletonBehaviour<CoroutineRunner>
    {
    }
}
