/*
 * Drives Form1's layout through its private handlers and checks the native results through byte
 * offsets into the manager and its stations. button1_Click starts timer1. Each timer1_Tick moves
 * every station's shown place toward its target, and RunTimer ticks until the handler stops the
 * timer, so a test opens a map, raises the click and then ticks. Other tests cover the boundary
 * and ratio check boxes, the smooth mode, and UpdateLayout called on a bare manager.
 */
using System;
using System.Windows.Forms;
using MetroMapVisualization;
using Xunit;

public unsafe class LayoutTests
{
	/// <summary>
	/// With y down, Aa to Bb runs at about 11.3° and Bb to Cc at about 38.7°, so an octilinear
	/// layout should snap them to 0° and 45°.
	/// </summary>
	private const string Bent = "S,Aa,0,0;S,Bb,10,2;S,Cc,15,6;L,Aa,Bb,1,0,0;L,Bb,Cc,0,0,1";

	[Theory]
	[InlineData("radioButton3", true)]
	[InlineData("radioButton1", false)]
	public void UpdateLayoutMovesStationsOntoOctilinearTargets(string mode, bool labels)
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			LayoutMap.Get<RadioButton>(form, mode).Checked = true;
			LayoutMap.Open(gc, Bent);
			LayoutMap.Raise(form, "button1_Click");
			Assert.True(LayoutMap.Get<Timer>(form, "timer1").Enabled);
			float* shown = LayoutMap.At(gc, 1, 276), target = LayoutMap.At(gc, 1, 284);
			float dx = target[0] - shown[0], dy = target[1] - shown[1];
			LayoutMap.Raise(form, "timer1_Tick");
			// One tick leaves three quarters of the gap: a station 8 pixels short of its target is
			// 6 short after it.
			Assert.Equal(0.75f * dx, target[0] - shown[0], 3);
			Assert.Equal(0.75f * dy, target[1] - shown[1], 3);
			// Before settling, Aa's label still sits below the station, at positive y.
			Assert.True(LayoutMap.At(gc, 0, 292)[1] > 0f);
			LayoutMap.RunTimer(form);
			Assert.False(LayoutMap.Get<Timer>(form, "timer1").Enabled);
			// i / 2 picks stations 0 to 2 and i % 2 picks the coordinate, so all six shown values
			// must equal their targets exactly.
			for (int i = 0; i < 6; i++) Assert.Equal(LayoutMap.At(gc, i / 2, 284)[i % 2], LayoutMap.At(gc, i / 2, 276)[i % 2]);
			Assert.Equal(0d, LayoutMap.Angle(gc, 0, 276), 0);
			Assert.Equal(45d, LayoutMap.Angle(gc, 1, 276), 0);
			// Aa's link now leaves it eastward, so a placed label leaves E for NE, above it.
			Assert.Equal(labels, LayoutMap.At(gc, 0, 292)[1] < 0f);
		});
	}

	[Fact]
	public void UpdateLayoutNeedsAMapAndReusesItsMatrix()
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			LayoutMap.Raise(form, "button1_Click");
			// With no map loaded, the click must not start the timer.
			Assert.False(LayoutMap.Get<Timer>(form, "timer1").Enabled);
			LayoutMap.Open(gc, Bent);
			LayoutMap.Raise(form, "button1_Click");
			LayoutMap.RunTimer(form);
			// The solver sits at byte 88 of the manager. Its ints at 24 and 28 are recorded so the
			// second layout can be shown to keep them.
			LeastSquaresSparseSolver* solver = (LeastSquaresSparseSolver*)((byte*)gc + 88);
			int matrix = *(int*)((byte*)solver + 24), normal = *(int*)((byte*)solver + 28);
			// For this three-station, two-link map the solver must report sizes 5 and 3.
			Assert.True(Module1.HasSize(solver, 5, 3));
			LayoutMap.Raise(form, "button1_Click");
			Assert.Equal(matrix, *(int*)((byte*)solver + 24));
			Assert.Equal(normal, *(int*)((byte*)solver + 28));
			LayoutMap.RunTimer(form);
			Assert.Equal(45d, LayoutMap.Angle(gc, 1, 276), 0);
		});
	}

	[Fact]
	public void ScreenBoundaryCheckBoxSetsTheFlagAndDrawsTheFrame()
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			Control panel = LayoutMap.Get<Control>(form, "hkglapPanelControl1");
			CheckBox box = LayoutMap.Get<CheckBox>(form, "checkBox1");
			int grey = 0;
			// The frame's top edge lands on the panel's top pixel row.
			panel.Paint += (sender, e) => { for (int x = 1; x < 4; x++) grey += Ui.Pixel(panel.Width * x / 4, panel.Height - 1)[0] == 76 ? 1 : 0; };
			foreach (bool on in new[] { true, false })
			{
				box.Checked = on;
				grey = 0;
				panel.Refresh();
				// Byte 150 of the manager is the flag the box sets. Three grey samples at the
				// quarter points show the frame drawn, and none show it gone.
				Assert.Equal(on ? 1 : 0, *((byte*)gc + 150));
				Assert.Equal(on ? 3 : 0, grey);
			}
		});
	}

	[Fact]
	public void RotateScreenRatioSwapsTheBoundaryAndFitsTheMapInIt()
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			float* size = (float*)((byte*)gc + 32);
			float width = size[0], height = size[1];
			LayoutMap.Open(gc, "S,Aa,0,0;S,Bb,100,40;L,Aa,Bb,1,0,0");
			LayoutMap.Get<CheckBox>(form, "checkBox2").Checked = true;
			// Checking checkBox2 swaps the width and height held at byte 32 of the manager.
			Assert.Equal(new[] { height, width }, new[] { size[0], size[1] });
			// The map fills 80% of the limiting side, centred.
			float* a = LayoutMap.At(gc, 0, 276), b = LayoutMap.At(gc, 1, 276);
			Assert.Equal(0.8f, Math.Max((b[0] - a[0]) / size[0], (b[1] - a[1]) / size[1]), 3);
			// a + b equal to the size on each axis puts the stations' midpoint at the boundary's
			// centre.
			Assert.Equal(size[0], a[0] + b[0], 2);
			Assert.Equal(size[1], a[1] + b[1], 2);
			Assert.Equal(b[0], LayoutMap.At(gc, 1, 284)[0]);
		});
	}

	[Fact]
	public void SmoothLayoutKeepsDirectionsAtTheMeanLength()
	{
		LayoutMap.WithForm(form =>
		{
			SysManager* gc = form.gc;
			LayoutMap.Get<RadioButton>(form, "radioButton2").Checked = true;
			LayoutMap.Open(gc, Bent + ";S,Dd,20,8;L,Cc,Dd,0,1,0");
			double[] before = { LayoutMap.Angle(gc, 0, 276), LayoutMap.Angle(gc, 1, 276), LayoutMap.Angle(gc, 2, 276) };
			LayoutMap.Raise(form, "button1_Click");
			Assert.Equal(Module1.LayoutSmooth, Module1.GetLayoutMode(gc));
			LayoutMap.RunTimer(form);
			double[] length = new double[3];
			for (int k = 0; k < 3; k++)
			{
				// Every link keeps its starting direction to the nearest degree; only its length
				// changes.
				Assert.Equal(before[k], LayoutMap.Angle(gc, k, 276), 0);
				byte* link = (byte*)Module1.GetLink(gc, k);
				float* a = LayoutMap.At(gc, *(int*)(link + 524), 276), b = LayoutMap.At(gc, *(int*)(link + 528), 276);
				length[k] = Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]));
			}
			// Both ratios to link 1 must be 1 to two decimals, so all three links end at one
			// length.
			Assert.Equal(1d, length[0] / length[1], 2);
			Assert.Equal(1d, length[2] / length[1], 2);
		});
	}

	[Theory]
	[InlineData(30d, 45d)]
	[InlineData(10d, 0d)]
	[InlineData(-100d, -90d)]
	[InlineData(160d, 180d)]
	public void AngularLayoutTurnsALinkToTheNearestMultipleOf45(double degrees, double expected)
	{
		// No form or timer is involved here, so the result is read from the targets at offset 284.
		SysManager* gc = Module1.CreateManager(800, 600);
		double radians = degrees * Math.PI / 180d;
		LayoutMap.Open(gc, FormattableString.Invariant($"S,Aa,0,0;S,Bb,{100 * Math.Cos(radians)},{100 * Math.Sin(radians)};L,Aa,Bb,1,0,0"));
		Assert.True(Module1.UpdateLayout(gc));
		// IEEERemainder folds the difference into ±180°, so 160° going to 180° passes even if it
		// reads as -180°. 30° goes to 45°, which is 15° away, against 30° away from 0°.
		Assert.Equal(0d, Math.IEEERemainder(LayoutMap.Angle(gc, 0, 284) - expected, 360d), 0);
	}
}
