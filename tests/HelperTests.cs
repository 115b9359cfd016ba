/*
 * Pins the helper extensions and utilities to fixed results: angle, fraction and pulse maths,
 * vector and block-cell types, lenient object conversions, random list picks and the shadowed GUI
 * label. Each test starts from Engine.Reset, and the label test reads Engine.drawn back for the
 * order, offset and colour of each draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in engine is one global world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
	public HelperTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void MathHelpersGiveTheStatedResults()
	{
		// The difference takes the short way round: 350 to 10 gives -20, not 340, and a half-turn
		// tie comes out as -180.
		Assert.Equal(-20, 350f.GetAngleDifference(10), 3);
		Assert.Equal(-180, 180f.GetAngleDifference(0), 3);
		Assert.Equal(-90, 270f.NormalizeAngle(), 3);
		// Fraction keeps the sign, so -2.75 gives -0.75; a float as large as 1e19 has no
		// fractional bits, so it gives 0.
		Assert.Equal(-0.75f, (-2.75f).Fraction(), 5);
		Assert.Equal(0, 1e19f.Fraction());
		// With these arguments the pulse is at the midpoint 5 at 0 and at the top, 10, a quarter
		// later.
		Assert.Equal(5, FloatUtility.Pulse(1, 0, 10, 0), 4);
		Assert.Equal(10, FloatUtility.Pulse(1, 0, 10, 0.25f), 4);
		Assert.True(1f.Approximately(1.000001f));
		Assert.False(1f.Approximately(1.0001f));

		Assert.Equal(90, new Vector2(1, 0).ToAngle(), 3);
		Assert.Equal(180, new Vector2(0, -1).ToAngle(), 3);
		Assert.True(new Vector2(1, 2).Approximately(new Vector2(1.000001f, 2)));
		// Six decimals, where Vector3.ToString gives one.
		Assert.Equal("(0.500000, -1.000000)", new Vector2(0.5f, -1).ToStringPrecise());
		Assert.Equal("(0.500000, -1.000000, 2.000000)", new Vector3(0.5f, -1, 2).ToStringPrecise());
		// A fixed tolerance: at 1000 the next float is already too far.
		Assert.False(Vector3Utility.Approximately(new Vector3(1000, 0, 0), new Vector3(1000.0001f, 0, 0)));

		// Each axis is floored, not truncated: -0.5 becomes -1 and 1.5 becomes 1.
		IntVector3 cell = new IntVector3(new Vector3(-0.5f, 0, 1.5f));
		Assert.Equal(new IntVector3(-1, 0, 1), cell);
		Assert.Equal(new IntVector3(0, 2, 4), cell + new IntVector3(1, 2, 3));
		Assert.Equal(new IntVector3(-2, -2, -2), cell - new IntVector3(1, 2, 3));
		Assert.Equal(new IntVector3(-2, 0, 2), cell * 2);
		Assert.True(new IntVector3(1, 2, 3) != new IntVector3(3, 2, 1));
		Assert.False(new IntVector3(1, 2, 3).Equals(new IntVector3(3, 2, 1)));
		// Equality compares axis by axis, yet (1,2,3) and (3,2,1) share a hash code, so the hash
		// ignores axis order.
		Assert.Equal(new IntVector3(1, 2, 3).GetHashCode(), new IntVector3(3, 2, 1).GetHashCode());
		Assert.Equal("(1, 2, 3)", new IntVector3(1, 2, 3).ToString());
		Assert.Equal(new Vector3(1.5f, 2.5f, 3.5f), new IntVector3(1, 2, 3).GetBlockMidpoint());
		Assert.Equal(new Vector3(1, 2, 3), new IntVector3(1, 2, 3).ToVector3());
	}

	[Fact]
	public void LenientConversionsUnboxParseOrFallBack()
	{
		Assert.True(((object)true).ToBoolean());
		Assert.True("True".ToBoolean());
		// No numeric conversion: a boxed int 1 falls back to false.
		Assert.False(((object)1).ToBoolean());
		Assert.Equal(7, ((object)(byte)7).ToByte());
		Assert.Equal(0, "300".ToByte());
		Assert.Equal(Color.black, ((object)Color.black).ToColor());
		// A colour name isn't parsed: the string falls back to magenta.
		Assert.Equal(Color.magenta, "black".ToColor());
		Assert.Equal(-3f, "-3".ToFloat());
		Assert.Equal(0, "x".ToInt());
		Assert.Equal(-5L, ((object)(-5)).ToLong());
		Assert.Equal(7L, ((object)(short)7).ToLong());
		Assert.Equal(4000000000L, ((object)4000000000u).ToLong());
		Assert.Equal(0, "40000".ToShort());
		Assert.Equal(0u, "-1".ToUInt());
		// A boxed -1 wraps to ulong.MaxValue, while the string "-1" fails to parse and gives 0.
		Assert.Equal(ulong.MaxValue, ((object)(-1)).ToULong());
		Assert.Equal(0ul, "-1".ToULong());
		Assert.Equal(0, "70000".ToUShort());
		Assert.Equal(Vector3.zero, "v".ToVector3());
		Assert.Equal(Vector2.zero, ((object)new Vector3(1, 2, 3)).ToVector2());
		Assert.Equal(new IntVector3(), ((object)new Vector3(1, 2, 3)).ToIntVector3());
		Assert.Equal(new IntVector3(1, 2, 3), ((object)new IntVector3(1, 2, 3)).ToIntVector3());
		Assert.Throws<NullReferenceException>(() => ((object)null).ToInt());
		Assert.Equal("(1.00000, -2.50000, 0.00000)", new Vector3(1, -2.5f, 0).ToStringFiveDecimals());
		// Unlike Vector3Utility, the tolerance grows with the values.
		Assert.True(ObjectUtility.Approximately(new Vector3(1000, 0, 0), new Vector3(1000.0001f, 0, 0)));
		Assert.False(ObjectUtility.Approximately(new Vector3(1, 0, 0), new Vector3(1.001f, 0, 0)));
	}

	[Fact]
	public void RandomPicksReachEveryElementAndRemoveWhatTheyTake()
	{
		List<int> list = new List<int> { 1, 2, 3 };
		HashSet<int> seen = new HashSet<int>();
		for (int i = 0; i < 200; i++)
			seen.Add(ArrayUtility.GetRandomElement(list));
		// 200 draws from three make missing one very unlikely: the chance is at most 3 ×
		// (2/3)^200.
		Assert.Equal(new HashSet<int> { 1, 2, 3 }, seen);

		HashSet<int> taken = new HashSet<int>();
		for (int i = 0; i < 3; i++)
			taken.Add(ArrayUtility.GetRandomElementAndRemove(list));
		Assert.Equal(new HashSet<int> { 1, 2, 3 }, taken);
		Assert.Empty(list);
		// On an empty list the pick throws rather than returning a default.
		Assert.Throws<ArgumentOutOfRangeException>(() => ArrayUtility.GetRandomElement(list));
	}

	[Fact]
	public void ShadowLabelDrawsBlackShadowFirstThreeUnitsRightAndDown()
	{
		Texture2D icon = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		SCGUIUtility.ShadowLabel(new Rect(10, 20, 100, 30), "Hi", "Label");
		SCGUIUtility.ShadowLabel(new Rect(10, 20, 100, 30), new GUIContent("Bolt", icon), "Label");

		Drawn[] drawn = Engine.drawn.ToArray();
		Assert.Equal(4, drawn.Length);
		// Each label draws a black shadow offset by 3 on both axes, then the label itself in
		// white.
		Assert.Equal(new Drawn(new Rect(13, 23, 100, 30), "Hi", null, "Label", Color.black), drawn[0]);
		Assert.Equal(new Drawn(new Rect(10, 20, 100, 30), "Hi", null, "Label", Color.white), drawn[1]);
		// The shadow keeps the text but swaps the image for the blank texture.
		Assert.Equal(new Drawn(new Rect(13, 23, 100, 30), "Bolt", SCGUIUtility.GetBlankTexture(), "Label", Color.black), drawn[2]);
		Assert.Equal(new Drawn(new Rect(10, 20, 100, 30), "Bolt", icon, "Label", Color.white), drawn[3]);
		Assert.Same(SCGUIUtility.GetBlankTexture(), drawn[2].image);
		Color[] pixels = SCGUIUtility.GetBlankTexture().GetPixels();
		// The blank texture, one shared instance, is 256 × 256 and fully transparent, so the
		// image's shadow shows nothing.
		Assert.Equal(256 * 256, pixels.Length);
		Assert.All(pixels, pixel => Assert.Equal(0, pixel.a));
	}
}
