/*
 * Float extensions for near-equality, fractional parts, sine pulses and degree angles, which are
 * wrapped into -180 to 180 via Atan2.
 */
using System;
using UnityEngine;

static class FloatUtility
{
	internal static bool Approximately(this float value, float other)
	{
		return Mathf.Abs(value - other) < 0.00001f;
	}
	
	public static float Fraction(this float f)
	{
		if (f > 9e18f || 
			f < -9e18f)
			return 0;
		// The cast to Int64 truncates toward zero, so -2.75 gives -0.75; the guard above keeps the
		// cast in range.
		return f - (Int64)f;
	}
	
	internal static float GetAngleDifference(this float value, float other)
	{
		return (((value.NormalizeAngle() - other.NormalizeAngle()).NormalizeAngle() + 180) % 360) - 180;
	}
	
	internal static float NormalizeAngle(this float value)
	{
		return Mathf.Atan2(Mathf.Sin(value / 180 * Mathf.PI), Mathf.Cos(value / 180 * Mathf.PI)) * 180 / Mathf.PI;
	}
	
	internal static float Pulse(float frequency, float min, float max, float t)
	{
		return (Mathf.Sin(frequency * t * 2 * Mathf.PI) + 1) * 0.5f * (max - min) + min;
	}
}
