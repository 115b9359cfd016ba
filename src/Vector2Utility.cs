/*
 * Vector2 extensions for tolerance comparison, compass-style angles and six-decimal strings.
 */
using UnityEngine;
using System;

static class Vector2Utility 
{
	internal static bool Approximately(this Vector2 value, Vector2 other)
	{
		return value.x.Approximately(other.x) && value.y.Approximately(other.y);
	}
	
	internal static float ToAngle(this Vector2 value)
	{
		// Atan2(x, y) measures from the +y axis toward +x, so (1, 0) gives 90.
		return (float)Math.Atan2(value.x, value.y) / Mathf.PI * 180;
	}
	
	internal static string ToStringPrecise(this Vector2 value)
	{
		return string.Format("({0:0.000000}, {1:0.000000})", value.x, value.y);
	}
}
