/*
 * Vector3 extensions that compare each component with FloatUtility's fixed 0.00001 tolerance and
 * print six decimals.
 */
using UnityEngine;

static class Vector3Utility 
{
	internal static bool Approximately(this Vector3 value, Vector3 other)
	{
		return value.x.Approximately(other.x) && value.y.Approximately(other.y) && value.z.Approximately(other.z);
	}
	
	internal static string ToStringPrecise(this Vector3 value)
	{
		return string.Format("({0:0.000000}, {1:0.000000}, {2:0.000000})", value.x, value.y, value.z);
	}
}
