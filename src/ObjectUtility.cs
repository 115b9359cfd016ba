/*
 * Extension conversions from loosely typed objects to primitives and Unity values. A value already
 * of the target type is unboxed directly, and other values go through ToString and TryParse, so
 * anything unparseable yields false or zero. The Color, vector and IntVector3 conversions do no
 * parsing and fall back to magenta, zero or the default struct.
 */
using System;
using UnityEngine;

static class ObjectUtility
{
	internal static bool ToBoolean(this object value)
	{
		if (value is bool)
			return (bool)value;

		// Needs a non-null value because ToString is called on it, as in each parsing method
		// below.
		string str = value.ToString();
		bool toReturnBool;
		// Boolean.TryParse accepts only true or false in any letter case, so "yes" or "1" yields
		// false.
		if (Boolean.TryParse(str, out toReturnBool))
			return toReturnBool;
		else return false;
	}
	
	internal static byte ToByte(this object value)
	{
		if (value is byte)
			return (byte)value;
		
		string str = value.ToString();
		byte toReturnByte;
		if (Byte.TryParse(str, out toReturnByte))
			return toReturnByte;
		else return 0;
	}
	
	internal static Color ToColor(this object value)
	{
		if (value is Color)
			return (Color)value;
		
		return Color.magenta;
	}
	
	internal static float ToFloat(this object value)
	{
		if (value is float)
			return (float)value;

		string str = value.ToString();
		float toReturnFloat;
		// Parses with the current culture's number format, so a decimal comma is read correctly in
		// some locales.
		if (float.TryParse(str, out toReturnFloat))
			return toReturnFloat;
		else return 0;
	}
	
	internal static int ToInt(this object value)
	{
		if (value is int)
			return (int)value;
		
		string str = value.ToString();
		int toReturnInt;
		// A boxed long is not unboxed here and goes through its string instead, so 5000000000
		// overflows Int32 and yields 0.
		if (Int32.TryParse(str, out toReturnInt))
			return toReturnInt;
		else return 0;
	}
	
	internal static long ToLong(this object value)
	{
		if (value is long)
			return (long)value;
		// Boxed int and uint are widened directly because unboxing needs the exact type.
		if (value is int)
			return (int)value;
		if (value is uint)
			return (uint)value;
		
		string str = value.ToString();
		long toReturnLong;
		if (Int64.TryParse(str, out toReturnLong))
			return toReturnLong;
		else return 0;
	}
	
	internal static short ToShort(this object value)
	{
		if (value is short)
			return (short)value;
		
		string str = value.ToString();
		short toReturnShort;
		if (Int16.TryParse(str, out toReturnShort))
			return toReturnShort;
		else return 0;
	}
	
	internal static uint ToUInt(this object value)
	{
		if (value is uint)
			return (uint)value;
		
		string str = value.ToString();
		uint toReturnUInt;
		if (UInt32.TryParse(str, out toReturnUInt))
			return toReturnUInt;
		else return 0;
	}
	
	internal static ulong ToULong(this object value)
	{
		if (value is ulong)
			return (ulong)value;
		// A negative int wraps, so -1 becomes 18446744073709551615.
		if (value is int)
			return unchecked((ulong)(int)value);
		if (value is uint)
			return (uint)value;
		
		string str = value.ToString();
		ulong toReturnULong;
		if (UInt64.TryParse(str, out toReturnULong))
			return toReturnULong;
		else return 0;
	}
	
	internal static ushort ToUShort(this object value)
	{
		if (value is ushort)
			return (ushort)value;
		string str = value.ToString();
		ushort toReturnUShort;
		if (UInt16.TryParse(str, out toReturnUShort))
			return toReturnUShort;
		else return 0;
	}
	
	internal static Vector3 ToVector3(this object value)
	{
		if (value is Vector3)
			return (Vector3)value;

		return Vector3.zero;
	}
	
	internal static Vector2 ToVector2(this object value)
	{
		if (value is Vector2)
			return (Vector2)value;

		return Vector2.zero;
	}
	
	internal static IntVector3 ToIntVector3(this object value)
	{
		if (value is IntVector3)
			return (IntVector3)value;

		return new IntVector3();
	}
	
	internal static string ToStringFiveDecimals(this Vector3 value)
	{
		
		return string.Format("({0:0.00000}, {1:0.00000}, {2:0.00000})", value.x, value.y, value.z);
	}
	
	internal static bool Approximately(this Vector3 value, Vector3 other)
	{
		// Mathf.Approximately scales its tolerance with the larger magnitude, unlike the fixed
		// 0.00001 in FloatUtility.
		return Mathf.Approximately(value.x, other.x) && Mathf.Approximately(value.y, other.y) && Mathf.Approximately(value.z, other.z);
	}
}
