using System.Windows.Forms;
using MetroMapVisualization;
using Xunit;

public unsafe class LabelTests
{
	/// <summary>
	/// Station i's label box (left, top, right, bottom) at zoom 1 and 12 pt: 16 pixels high,
	/// 0.6 × 16 pixels a character.
	/// </summary>
	private static float[] Box(SysManager* gc, int i)
	{
		float* p = LayoutMap.At(gc, i, 276), label = LayoutMap.At(gc, i, 292);
		int length = 0;
		while (((sbyte*)Module1.GetStation(gc, i))[length] != 0) length++;
		return new[] { p[0] + label[0], p[1] + label[1] - 16f, p[0] + label[0] + length * 9.6f, p[1] + label[1] };
	}

	private static bool AtEast(SysManager* gc, int i) { return LayoutMap.At(gc, i, 292)[0] == 8f && LayoutMap.At(gc, i, 292)[1] == 8f; }

	[Fact]
	public void UpdateLabelMovesALabelOffItsLinkAndKeepsLabelsApart()
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			// Aa's link leaves eastward; Cc sits a few pixels below Bb.
			LayoutMap.Open(gc, "S,Aa,0,50;S,Bb,100,50;S,Cc,100,51;S,Dd,50,0;L,Aa,Bb,1,0,0;L,Bb,Dd,0,0,1");
			Assert.True(AtEast(gc, 0));
			LayoutMap.Raise(form, "button3_Click");
			Assert.Equal(5.657f, LayoutMap.At(gc, 0, 292)[0], 2);
			Assert.Equal(-5.657f, LayoutMap.At(gc, 0, 292)[1], 2);
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < i; j++)
				{
					float[] a = Box(gc, i), b = Box(gc, j);
					Assert.False(a[0] < b[2] && b[0] < a[2] && a[1] < b[3] && b[1] < a[3], $"labels {j} and {i} overlap");
				}
		});
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LabelOrderPlacesTheStationWithMoreLinksFirst(bool byLinks)
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			// Xx (one link) and Yy (three links) sit a few pixels apart and both want E.
			LayoutMap.Open(gc, "S,Xx,50,50;S,Yy,50,51;S,Ww,0,50;S,Pp,0,100;S,Qq,50,100;S,Zz,100,0;L,Xx,Ww,1,0,0;L,Yy,Ww,1,0,0;L,Yy,Pp,1,0,0;L,Yy,Qq,1,0,0");
			CheckBox box = LayoutMap.Get<CheckBox>(form, "checkBox3");
			box.Checked = true;
			box.Checked = byLinks;
			LayoutMap.Raise(form, "button3_Click");
			Assert.Equal(!byLinks, AtEast(gc, 0));
			Assert.Equal(byLinks, AtEast(gc, 1));
		});
	}

	[Theory]
	[InlineData("100,0", 5.657f, -5.657f)]
	[InlineData("100,-30", -9.6f, -8f)]
	[InlineData("100,0;0,-100;100,-100", -24.857f, -5.657f)]
	[InlineData("100,0;0,-100;100,-100;-100,0;0,100;100,100;-100,-100;-100,100", 8f, 8f)]
	public void LabelTakesTheFirstPlaceNoLinkCrosses(string neighbours, float x, float y)
	{
		// Aa's links: E; ENE (crossing E and NE); E, N and NE; all eight ways (none free: E).
		SysManager* gc = Module1.CreateManager(800, 600);
		string map = "S,Aa,0,0";
		string[] places = neighbours.Split(';');
		for (int i = 0; i < places.Length; i++) map += $";S,N{i},{places[i]};L,Aa,N{i},0,0,0";
		LayoutMap.Open(gc, map);
		Module1.PlaceLabels(gc);
		Assert.Equal(x, LayoutMap.At(gc, 0, 292)[0], 2);
		Assert.Equal(y, LayoutMap.At(gc, 0, 292)[1], 2);
	}
}
