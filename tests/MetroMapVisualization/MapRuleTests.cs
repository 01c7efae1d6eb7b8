/*
 * Checks the map program's native rules directly on managers and raw buffers, with no form. Loaded
 * writes a map to a temp file and reads it through MapTests.Load. Ints and Vector read and build
 * int vectors by taking the 32-bit int at byte 4 as the element pointer and asking IntVectorSize
 * for the count. The tests cover which lines a load skips, how links find stations,
 * SplitCamelCase, FitToBoundary, SetZoom, and whether AssignIntVector, CopyNode and CopyEdge leave
 * copies sharing no storage with their sources.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The rules the map program rests on: reading a map, splitting names, fitting, zooming
/// and copying the native data.
/// </summary>
public unsafe class MapRuleTests
{
	private static SysManager* Loaded(string text)
	{
		SysManager* gc = Module1.CreateManager(400, 300);
		string file = Path.GetTempFileName();
		File.WriteAllText(file, text);
		MapTests.Load(gc, file);
		File.Delete(file);
		return gc;
	}

	private static int[] Ints(void* vector)
	{
		// The element pointer is read as a 32-bit int, so this only reaches buffers whose
		// addresses fit in 32 bits.
		int* first = (int*)*(int*)((byte*)vector + 4);
		return Enumerable.Range(0, (int)Module1.IntVectorSize((std.IntVector*)vector)).Select(i => first[i]).ToArray();
	}

	/// <summary>
	/// A fresh vector in the low heap holding values, with room for capacity of them.
	/// </summary>
	private static std.IntVector* Vector(int capacity, params int[] values)
	{
		std.IntVector* vector = Module1.InitIntVector((std.IntVector*)Module1.malloc(16));
		// Growing to the capacity and then shrinking to the count leaves spare room for capacity
		// values, which AssignIntVector's test relies on.
		Module1.ResizeIntVector(vector, (uint)capacity);
		Module1.ResizeIntVector(vector, (uint)values.Length);
		for (int i = 0; i < values.Length; i++) ((int*)*(int*)((byte*)vector + 4))[i] = values[i];
		return vector;
	}

	[Theory]
	[InlineData("# S,Cc,1,1", 2, 0)]
	[InlineData("", 2, 0)]
	[InlineData("S,Cc,1", 2, 0)]
	[InlineData("S,Cc,1,1,1", 2, 0)]
	[InlineData("S,Cc,one,1", 2, 0)]
	[InlineData("S,Cc,NaN,1", 2, 0)]
	[InlineData("S,,1,1", 2, 0)]
	[InlineData("S,{0}a,1,1", 2, 0)]
	[InlineData("S,{0},1,1", 3, 0)]
	[InlineData("SS,Cc,1,1", 2, 0)]
	[InlineData("L,Aa,Bb,1,0", 2, 0)]
	[InlineData("L,Aa,Bb,1,0,0,0", 2, 0)]
	[InlineData("L,Aa,Bb,1,0,x", 2, 0)]
	[InlineData("L,Aa,Cc,1,0,0", 2, 0)]
	[InlineData("L,Aa,Bb,1,0,0", 2, 1)]
	public void ALineThatDoesNotParseIsSkippedAndTheRestLoads(string line, int stations, int links)
	{
		// {0} becomes 127 'n's, so S,{0},1,1 loads a third station while the 128-character name in
		// S,{0}a,1,1 is refused. Each bad line is dropped on its own: Bb after it still loads and
		// is the last station.
		SysManager* gc = Loaded("S,Aa,0,0\n" + string.Format(line, new string('n', 127)) + "\nS,Bb,10,5\n");
		Assert.Equal(stations, Module1.StationCount(gc));
		// Only the well-formed Aa–Bb link counts, even though Bb is listed after it; a link naming
		// the unknown Cc is dropped.
		Assert.Equal(links, Module1.LinkCount(gc));
		Assert.Equal("Bb", new string((sbyte*)Module1.GetStation(gc, stations - 1)));
	}

	[Fact]
	public void LinksFindTheirStationsByWholeNameWhereverTheyAreListed()
	{
		// A is a prefix of Ab and Abc, yet the link must bind to A (index 1) and Abc (index 2),
		// both listed after it.
		SysManager* gc = Loaded("L,A,Abc,0,0,1\nS,Ab,0,0\nS,A,1,0\nS,Abc,2,0\n");
		byte* link = (byte*)Module1.GetLink(gc, 0);
		Assert.Equal(new[] { 1, 2 }, new[] { *(int*)(link + 524), *(int*)(link + 528) });
		// A's vector at +300 holds 0, the link's index, and its vector at +316 holds 2, Abc's
		// index. Abc's +316 holds 1 back, and Ab's +300 is empty.
		Assert.Equal(new[] { 0 }, Ints((byte*)Module1.GetStation(gc, 1) + 300));
		Assert.Equal(new[] { 2 }, Ints((byte*)Module1.GetStation(gc, 1) + 316));
		Assert.Equal(new[] { 1 }, Ints((byte*)Module1.GetStation(gc, 2) + 316));
		Assert.Empty(Ints((byte*)Module1.GetStation(gc, 0) + 300));
	}

	[Theory]
	[InlineData("CentralPark", "Central Park")]
	[InlineData("aBcDeF", "a Bc DeF")]
	[InlineData("getID", "getID")]
	[InlineData("ABc", "ABc")]
	[InlineData("A/B/c", "A/ B/ c")]
	[InlineData("/a", "/ a")]
	[InlineData("x", "x")]
	public void SplitCamelCaseSpacesLowerUpperLowerAndAfterSlashes(string name, string shown)
	{
		sbyte* text = stackalloc sbyte[64];
		// The 64-byte buffer leaves room for the spaces SplitCamelCase inserts in place.
		for (int i = 0; i <= name.Length; i++) text[i] = (sbyte)(i < name.Length ? name[i] : 0);
		Module1.SplitCamelCase(null, text);
		// A space goes between a lower-case letter and an upper-case one followed by a lower-case
		// one, and after each slash. In aBcDeF, a|Bc and c|De split, but e|F does not, because F
		// ends the name.
		Assert.Equal(shown, new string(text));
	}

	[Theory]
	[InlineData(new float[] { 0, 0, 100, 10, 50, 40 })]
	[InlineData(new float[] { -5, 20, 5, -80, 0, 0 })]
	[InlineData(new float[] { 3, 7, 53, 7 })]
	[InlineData(new float[] { 3, 7 })]
	public void FitToBoundaryKeepsTheShapeCentredInTheMiddleFitShare(float[] points)
	{
		SysManager* gc = Module1.CreateManager(400, 300);
		int n = points.Length / 2;
		for (int i = 0; i < n; i++)
		{
			// Each 364-byte element appended to the container at byte 40 is a station. Its source
			// place goes at +268, and FitToBoundary writes the fitted place to +276.
			float* original = (float*)(Module1.AppendElement((byte*)gc + 40, 364) + 268);
			original[0] = points[2 * i];
			original[1] = points[2 * i + 1];
		}
		Module1.FitToBoundary(gc, 268, 276);
		float[] x = new float[n], y = new float[n];
		for (int i = 0; i < n; i++)
		{
			x[i] = ((float*)((byte*)Module1.GetStation(gc, i) + 276))[0];
			y[i] = ((float*)((byte*)Module1.GetStation(gc, i) + 276))[1];
		}
		Assert.Equal(200f, (x.Min() + x.Max()) / 2f, 3);
		Assert.Equal(150f, (y.Min() + y.Max()) / 2f, 3);
		// A single point only has to land at the centre (200, 150), and it has no width to derive
		// a scale from.
		if (n == 1) return;
		float scale = (x[1] - x[0]) / (points[2] - points[0]);
		for (int i = 0; i < n; i++)
		{
			Assert.Equal(x[0] + (points[2 * i] - points[0]) * scale, x[i], 2);
			Assert.Equal(y[0] + (points[2 * i + 1] - points[1]) * scale, y[i], 2);
		}
		// For 3,7 to 53,7 the width limits the fit. 0.8 × 400 = 320 gives a scale of 6.4, so x
		// lands at 40 and 360 and y at 150.
		Assert.Equal(0.8f, Math.Max((x.Max() - x.Min()) / 400f, (y.Max() - y.Min()) / 300f), 4);
	}

	[Fact]
	public void SetZoomKeepsTheMapPointAtTheViewCentre()
	{
		SysManager* gc = Module1.CreateManager(400, 300);
		float* fields = (float*)gc;
		fields[3] = 2f; // zoom
		fields[4] = 400f; fields[5] = 300f; // view size
		fields[6] = 30f; fields[7] = -20f; // pan
		Module1.SetZoom(gc, 0.5f);
		Assert.Equal(0.5f, fields[3]);
		// The map point at the centre before, ((200 − 30) / 2, (150 + 20) / 2) = (85, 85), must
		// stay there. The pan then becomes (200 − 0.5 × 85, 150 − 0.5 × 85) = (157.5, 107.5).
		Assert.Equal(200f, fields[6] + 0.5f * (200f - 30f) / 2f, 3);
		Assert.Equal(150f, fields[7] + 0.5f * (150f + 20f) / 2f, 3);
	}

	[Theory]
	[InlineData(5, 5, 3)]
	[InlineData(2, 8, 5)]
	[InlineData(2, 2, 5)]
	[InlineData(3, 3, 0)]
	[InlineData(3, 3, -1)]
	public void AssignIntVectorCopiesTheSourceIntoAnIndependentVector(int size, int capacity, int sourceSize)
	{
		// The cases are a source of equal size, a larger one that fits the spare room, one that
		// needs growth, an empty one, and -1, which assigns the vector to itself.
		std.IntVector* vector = Vector(capacity, Enumerable.Range(100, size).ToArray());
		std.IntVector* source = sourceSize < 0 ? vector : Vector(sourceSize, Enumerable.Range(1, sourceSize).ToArray());
		int[] expected = Ints(source);
		int first = *(int*)((byte*)vector + 4);
		Module1.AssignIntVector(vector, source);
		Assert.Equal(expected, Ints(vector));
		// While the source fits the capacity, the element buffer must be reused, not replaced.
		if (sourceSize <= capacity) Assert.Equal(first, *(int*)((byte*)vector + 4));
		Module1.ResizeIntVector(vector, 20);
		*(int*)*(int*)((byte*)vector + 4) = -1;
		// Growing the target and writing -1 into it must leave the source unchanged, so the two
		// share no buffer.
		if (source != vector) Assert.Equal(expected, Ints(source));
	}

	[Theory]
	[InlineData(364, new[] { 300, 316, 332, 348 })]
	[InlineData(576, new[] { 536, 552 })]
	public void CopyNodeAndCopyEdgeGiveAnIndependentCopy(int size, int[] vectors)
	{
		byte* source = (byte*)Module1.malloc((uint)size), copy = (byte*)Module1.malloc((uint)size);
		for (int i = 0; i < size; i++) { source[i] = (byte)(i * 7 + 1); copy[i] = 0; }
		// Each vector slot in the patterned source gets its own three-value vector, copied in as
		// its 16-byte header.
		foreach (int v in vectors) *(std.IntVector*)(source + v) = *Vector(3, v, v + 1, v + 2);
		if (size == 364) Module1.CopyNode((Node*)copy, (Node*)source);
		else Module1.CopyEdge((Edge*)copy, (Edge*)source);
		// Edge bytes 522-523 are padding and 568-571 belong to the container at 552.
		for (int i = 0; i < size; i++)
		{
			// Every byte outside the vector headers and the listed edge bytes must be copied
			// verbatim.
			if (!vectors.Any(v => i >= v && i < v + 16) && !(size == 576 && (i == 522 || i == 523 || i >= 568 && i < 572))) Assert.Equal(source[i], copy[i]);
		}
		foreach (int v in vectors)
		{
			Assert.Equal(new[] { v, v + 1, v + 2 }, Ints(copy + v));
			*(int*)*(int*)(copy + v + 4) = -1;
			Module1.ResizeIntVector((std.IntVector*)(copy + v), 40);
			// Writing -1 into the copy's first element and growing it must leave the source's
			// three values intact.
			Assert.Equal(new[] { v, v + 1, v + 2 }, Ints(source + v));
		}
	}
}
