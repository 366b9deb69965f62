/*
 * Keeps the registered red dots and passes their states on: when a dot posts its state, every dot
 * whose observeTypeList holds that dot's type shows while any type it observes was last posted on.
 * In the global namespace: RedDot does not import Belsaro.
 */
using System.Collections.Generic;
using Belsaro;

public class RedDotManager : Singleton<RedDotManager>
{
	private readonly List<RedDot> _dots = new List<RedDot>();
	private readonly Dictionary<RedDotType, bool> _states = new Dictionary<RedDotType, bool>();

	public void regist(RedDot dot)
	{
		_dots.Add(dot);
	}

	public void unregist(RedDot dot)
	{
		_dots.Remove(dot);
	}

	public void postEvent(RedDot dot, bool value)
	{
		_states[dot.type] = value;
		foreach (RedDot observer in _dots.ToArray())
		{
			if (observer.observeTypeList != null && observer.observeTypeList.Contains(dot.type))
			{
				observer.show(observer.observeTypeList.Exists(t => _states.TryGetValue(t, out bool on) && on));
			}
		}
	}
}
