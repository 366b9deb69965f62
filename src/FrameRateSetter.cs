/*
 * Sets the application's target frame rate; the float overload truncates, so 59.9 becomes 59.
 */
using UnityEngine;

public class FrameRateSetter : MonoBehaviour {

	public void SetFrameRate(int value)
	{
		Application.targetFrameRate = value;
	}

	public void SetFrameRate(float value)
	{
		SetFrameRate((int)value);
	}
}
