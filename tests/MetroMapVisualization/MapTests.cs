/*
 * Drives the map program's form through its private handlers and checks the results in the native
 * manager's memory and in the pixels GL drew. Each test runs inside Shown, which builds and shows
 * a Form1 on the shared UI thread and hooks the panel's Paint so every paint copies the
 * framebuffer into the static frame. Repaint forces a paint and At then reads colours from frame,
 * so At only sees a current picture after Repaint. Private fields and handlers are reached through
 * reflection, and manager and station fields are read as floats at fixed byte offsets.
 */
extern alias glap;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using glap::GLAPPanel;
using MetroMapVisualization;
using Xunit;

/// <summary>
/// What the map program's user does, each through Form1 and its handlers.
/// </summary>
public unsafe class MapTests
{
	/// <summary>
	/// Test body handed the shown form, its GL panel and the form's native manager pointer.
	/// </summary>
	private unsafe delegate void Body(Form1 form, HKGLAPPanelControl panel, SysManager* gc);

	private unsafe delegate void MarshalString(string s, std.NativeString* os);

	[DllImport("libGL.so.1")]
	private static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte* pixels);

	[DllImport("libGL.so.1")]
	private static extern void glGetIntegerv(uint name, int* values);

	/// <summary>
	/// Shared between the Paint handler (writes), Repaint (clears) and At (reads); holds RGBA rows
	/// with the bottom row first, as GL returns them.
	/// </summary>
	private static byte[] frame;

	/// <summary>
	/// GetField returns null for an unknown name, so a wrong field name ends in a
	/// NullReferenceException rather than a null result.
	/// </summary>
	private static object Get(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

	private static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args); }

	/// <summary>
	/// Reads the float stored at the given byte offset inside the manager; the tests treat offset
	/// 12 as zoom and 24/28 as pan.
	/// </summary>
	private static float F(SysManager* gc, int offset) { return *(float*)((byte*)gc + offset); }

	/// <summary>
	/// Shows a Form1 and runs body with its panel and manager; the panel's frame is kept in frame
	/// at each Paint, after Form1 drew and before the swap.
	/// </summary>
	private static void Shown(Body body)
	{
		Ui.Run(() =>
		{
			using (Form1 form = new Form1())
			{
				HKGLAPPanelControl panel = (HKGLAPPanelControl)Get(form, "hkglapPanelControl1");
				panel.Paint += (sender, e) =>
				{
					frame = new byte[panel.Width * panel.Height * 4];
					// GL_UNSIGNED_BYTE gives 4 bytes per pixel, matching the buffer size above.
					fixed (byte* pixels = frame) glReadPixels(0, 0, panel.Width, panel.Height, 0x1908, 0x1401, pixels); // GL_RGBA
				};
				form.Show();
				Ui.Pump();
				body(form, panel, form.gc);
			}
		});
	}

	private static void Repaint(Control panel)
	{
		// Clearing first lets the NotNull check prove a new paint happened within the pump, not an
		// earlier one.
		frame = null;
		panel.Refresh();
		Ui.Pump(100);
		Assert.NotNull(frame);
	}

	/// <summary>
	/// The colour drawn at (x, y) in window pixels from the top-left.
	/// </summary>
	private static int[] At(Control panel, float x, float y)
	{
		// Flips the row because frame starts at the bottom: on a 300×200 panel, y = 0 maps to row
		// 199, so i = (199·300 + x)·4.
		int i = ((panel.Height - 1 - (int)y) * panel.Width + (int)x) * 4;
		return new int[] { frame[i], frame[i + 1], frame[i + 2] };
	}

	/// <summary>
	/// Where station i is shown on screen: pan + zoom · its shown position (Node +276).
	/// </summary>
	private static PointF Screen(SysManager* gc, int i)
	{
		// The two floats at byte 276 of the station record are its shown x and y.
		float* p = (float*)((byte*)Module1.GetStation(gc, i) + 276);
		return new PointF(F(gc, 24) + F(gc, 12) * p[0], F(gc, 28) + F(gc, 12) * p[1]);
	}

	internal static void Load(SysManager* gc, string file)
	{
		// Appends the terminating NUL that AssignCString reads up to.
		byte[] text = System.Text.Encoding.Default.GetBytes(file + "\0");
		std.NativeString path;
		Module1.InitString(&path);
		fixed (byte* chars = text) Module1.AssignCString(&path, (sbyte*)chars);
		Module1.LoadMap(gc, &path);
		Module1.ReleaseString(&path);
	}

	[Fact]
	public void StartMakesTheManagerWithThePanelAsBoundaryAndDrawsNothing()
	{
		Shown((form, panel, gc) =>
		{
			Assert.True(gc != null);
			Assert.Equal(new[] { (float)panel.Width, panel.Height }, new[] { F(gc, 32), F(gc, 36) });
			Control side = (Control)Get(form, "panel2");
			Assert.Equal(form.Width - 16, side.Right);
			Assert.True(((Control)Get(form, "trackBar2")).Right <= side.ClientSize.Width, "track bar cut off");
			Repaint(panel);
			// Every byte 255 means white RGB with full alpha everywhere, so nothing was drawn.
			Assert.All(frame, b => Assert.Equal(255, b));
		});
	}

	[Fact]
	public void OpenMapLoadsAndDrawsTheMapAndReplacesTheOpenOne()
	{
		Shown((form, panel, gc) =>
		{
			std.NativeString path;
			Module1.InitString(&path);
			// Binds the form's private MarshalString method, so the path is converted exactly as
			// Open Map does it.
			MarshalString marshal = (MarshalString)Delegate.CreateDelegate(typeof(MarshalString), form, "MarshalString");
			marshal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "maps", "sample.txt"), &path);
			Module1.LoadMap(gc, &path);
			Module1.ReleaseString(&path);
			Repaint(panel);
			Assert.Equal(15, Module1.StationCount(gc));
			Assert.Equal(15, Module1.LinkCount(gc));
			PointF westEnd = Screen(gc, 0), northHill = Screen(gc, 5), university = Screen(gc, 6);
			Assert.Equal(new[] { 255, 255, 255 }, At(panel, westEnd.X, westEnd.Y));
			// Midpoint between stations 5 and 6, where their connecting line is expected in a blue
			// within ±2 per channel.
			int[] blue = At(panel, (northHill.X + university.X) / 2, (northHill.Y + university.Y) / 2);
			Assert.InRange(blue[0], 24, 28);
			Assert.InRange(blue[1], 75, 79);
			Assert.InRange(blue[2], 215, 219);

			string file = Path.GetTempFileName();
			// Two stations and one link; the counts and first name below show the earlier
			// 15-station map was replaced, not added to.
			File.WriteAllText(file, "S,Aa,0,0\nS,Bb,10,0\nL,Aa,Bb,1,0,0\n");
			Load(gc, file);
			File.Delete(file);
			Assert.Equal(2, Module1.StationCount(gc));
			Assert.Equal(1, Module1.LinkCount(gc));
			// The station record starts with its name as a NUL-terminated string.
			Assert.Equal("Aa", new string((sbyte*)Module1.GetStation(gc, 0)));
		});
	}

	[Fact]
	public void MagnificationZoomsAboutThePanelCentre()
	{
		Shown((form, panel, gc) =>
		{
			TrackBar trackBar = (TrackBar)Get(form, "trackBar1");
			trackBar.Value = 50;
			Call(form, "trackBar1_Scroll", trackBar, EventArgs.Empty);
			// A track bar value of 50 is expected to give zoom 2.
			Assert.Equal(2f, F(gc, 12));
			// Keeping the centre fixed at zoom 2 needs pan = centre − 2·centre, so a 300-wide
			// panel needs pan x = −150.
			Assert.Equal(panel.Width / 2f, F(gc, 24) + 2f * (panel.Width / 2f), 3);
			Assert.Equal(panel.Height / 2f, F(gc, 28) + 2f * (panel.Height / 2f), 3);
		});
	}

	[Fact]
	public void FontSizeMakesTheLabelsArialBoldAtValueTimes12Over35()
	{
		Shown((form, panel, gc) =>
		{
			TrackBar trackBar = (TrackBar)Get(form, "trackBar2");
			trackBar.Value = 20;
			Call(form, "trackBar2_Scroll", trackBar, EventArgs.Empty);
			Font font = panel.Font2D_Type.Font;
			Assert.Equal("Arial", font.OriginalFontName);
			Assert.True(font.Bold);
			// 20·12/35 ≈ 6.857 points, stored in the manager at offset 4 as well.
			Assert.Equal(20f * 12f / 35f, font.SizeInPoints, 3);
			Assert.Equal(20f * 12f / 35f, F(gc, 4), 3);
		});
	}

	[Fact]
	public void DraggingWithTheLeftButtonPansByTheMouseMove()
	{
		Shown((form, panel, gc) =>
		{
			Call(form, "hkglapPanelControl1_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
			Call(form, "hkglapPanelControl1_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 130, 90, 0));
			Call(form, "hkglapPanelControl1_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 135, 70, 0));
			// Pan equals the total move from the press point, (135−100, 70−100), not the sum of
			// each step's offset from the last.
			Assert.Equal(new[] { 35f, -30f }, new[] { F(gc, 24), F(gc, 28) });
		});
	}

	[Fact]
	public void ResizingThePanelMovesTheViewport()
	{
		Shown((form, panel, gc) =>
		{
			panel.Size = new Size(300, 200);
			int* viewport = stackalloc int[4];
			glGetIntegerv(0x0BA2, viewport); // GL_VIEWPORT
			Assert.Equal(new[] { 0, 0, 300, 200 }, new[] { viewport[0], viewport[1], viewport[2], viewport[3] });
			Assert.Equal(new[] { 300f, 200f }, new[] { F(gc, 16), F(gc, 20) });
		});
	}

	[Fact]
	public void EscapeOnThePanelClosesTheForm()
	{
		Shown((form, panel, gc) =>
		{
			// Open Map, cancelled: the keyboard focus stays with the button until the map is clicked.
			Control open = (Control)Get(form, "button2");
			Point button = open.PointToScreen(new Point(open.Width / 2, open.Height / 2));
			// Not waited on: xdotool clicks, then waits for the file dialog and cancels it while
			// Ui.Pump keeps the form's messages flowing.
			Process.Start("xdotool", $"mousemove {button.X} {button.Y} click 1 search --sync --onlyvisible --name ^Look.in:$ key Escape");
			Ui.Pump();
			Point centre = panel.PointToScreen(new Point(panel.Width / 2, panel.Height / 2));
			Ui.User($"mousemove {centre.X} {centre.Y} click 1");
			Ui.User("key Escape");
			Assert.True(form.IsDisposed);
		});
	}
}
