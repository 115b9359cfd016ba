/*
 * Integer 3D cell coordinate that Unity can serialize, with value equality, arithmetic and
 * conversions to and from Vector3 positions.
 */
using UnityEngine;

[System.Serializable]
public struct IntVector3
{
	public int x;
	public int y;
	public int z;
	
	public IntVector3(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
	
	public IntVector3(Vector3 position)
	{
		// Floor rather than truncation, so -0.5 maps to cell -1 and not 0.
		this.x = (int)Mathf.Floor(position.x);
		this.y = (int)Mathf.Floor(position.y);
		this.z = (int)Mathf.Floor(position.z);
	}
	
	public override bool Equals(object o)
	{
		// The type check comes before unboxing, so null or another type gives false.
		return o is IntVector3 && (IntVector3)o == this;
	}
	
	public override int GetHashCode()
	{
		// XOR makes permutations such as (1,2,3) and (3,2,1) share a hash, and equality still
		// tells them apart.
		return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
	}
	
	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}
	
	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}
	
	public Vector3 GetBlockMidpoint()
	{
		// Centre of the unit cell whose minimum corner is this coordinate.
		return new Vector3(x + 0.5f, y + 0.5f, z + 0.5f);
	}
	
	public static IntVector3 operator + (IntVector3 a, IntVector3 b)
	{
        return new IntVector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
	
	public static IntVector3 operator - (IntVector3 a, IntVector3 b)
	{
        return new IntVector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
	
	public static IntVector3 operator * (IntVector3 a, int b)
	{
        return new IntVector3(a.x * b, a.y * b, a.z * b);
    }
	
	public static bool operator == (IntVector3 a, IntVector3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}
	
	public static bool operator != (IntVector3 a, IntVector3 b)
	{
		return a.x != b.x || a.y != b.y || a.z != b.z;
	}
}
