/*
 * Callback without arguments or result, used by the prompt functions.
 */
namespace Belsaro.Delegate
{
	public delegate void CallFuncVoid();
}
