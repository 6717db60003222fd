using UnityEngine;

public static class EasingEquations
{
	/// <summary>
	/// Easing equation function for a quadratic (t^2) easing out: 
	/// decelerating from zero velocity.
	/// </summary>
	/// <param name="t">Current time in seconds.</param>
	/// <param name="b">Starting value.</param>
	/// <param name="c">Final value - starting value.</param>
	/// <param name="d">Expected easing duration in seconds.</param>
	/// <returns>Calculated value.</returns>
	public static float EaseOutQuad(float t, float b, float c, float d)
	{
		t /= d;
		return -c * t * (t - 2) + b;
	}

	/// <summary>
	///  Easing equation function for an exponential (2^t) easing out: 
	/// decelerating from zero velocity.
	/// </summary>
	/// <param name="t">Current time in seconds.</param>
	/// <param name="b">Starting value.</param>
	/// <param name="c">Final value - starting value.</param>
	/// <param name="d">Expected easing duration in seconds.</param>
	/// <returns>Calculated value.</returns>
	public static float EaseOutExpo(float t, float b, float c, float d)
	{
		return c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
	}

	/// <summary>
	///  Easing equation function for a quadratic (t^2) easing in: 
	/// accelerating from zero velocity.
	/// </summary>
	/// <param name="t">Current time in seconds.</param>
	/// <param name="b">Starting value.</param>
	/// <param name="c">Final value - starting value.</param>
	/// <param name="d">Expected easing duration in seconds.</param>
	/// <returns>Calculated value.</returns>
	public static float EaseInQuad(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t + b;
	}

	/// <summary>
	///  Easing equation function for an exponential (2^t) easing in: 
	/// accelerating from zero velocity.
	/// </summary>
	/// <param name="t">Current time in seconds.</param>
	/// <param name="b">Starting value.</param>
	/// <param name="c">Final value - starting value.</param>
	/// <param name="d">Expected easing duration in seconds.</param>
	/// <returns>Calculated value.</returns>
	public static float EaseInExpo(float t, float b, float c, float d)
	{
		return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
	}
}
