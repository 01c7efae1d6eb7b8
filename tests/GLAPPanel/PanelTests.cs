/*
 * Drives the GL panel as a user would, through its protected input handlers and public camera,
 * font and context calls. It then checks pixels read during Paint and camera values read back.
 * Show builds a form holding the panel and runs a test body on it. Setup runs before the panel
 * joins the form, so it can change settings used when the context is made. Paint hooks the Paint
 * event once, invalidates, and returns what a reader saw there. V and M copy native floats or
 * doubles into arrays, and Near compares them within 1e-4 per element.
 */
extern alias glap;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using glap::GLAPPanel;
using Xunit;

/// <summary>
/// The panel with its protected input handlers open, to drive them as the events would.
/// </summary>
internal class TestPanel : HKGLAPPanelControl
{
	public void Key(Keys key) => OnKeyDown(new KeyEventArgs(key));
	public void KeyRelease(Keys key) => OnKeyUp(new KeyEventArgs(key));
	public void Down(int x, int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Middle, 1, x, y, 0));
	public void Drag(int x, int y) => OnMouseMove(new MouseEventArgs(MouseButtons.Middle, 0, x, y, 0));
	public void Up(int x, int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Middle, 1, x, y, 0));
	public void Wheel(int delta) => OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
	/// <summary>
	/// The panel's viewport: its trackball matrix sits at 36 + 40 bytes in (Module1.Geometry.cs).
	/// </summary>
	public unsafe byte* Viewport => (byte*)TrackBall_Matrix() - 76;
	public unsafe string ViewTag() => new string(glap::Module1.GetViewportTitle((glap::HKViewport*)Viewport));
}

public unsafe class PanelTests
{
	internal delegate void Read3(float* r);
	internal delegate void Read3D(double* r);

	/// <summary>
	/// Float reads are widened to double so both overloads feed the same Near checks.
	/// </summary>
	internal static double[] V(Read3 read) { float[] r = new float[3]; fixed (float* p = r) read(p); return Array.ConvertAll(r, f => (double)f); }
	internal static double[] V(Read3D read) { double[] r = new double[3]; fixed (double* p = r) read(p); return r; }
	/// <summary>
	/// Copies the 16 floats so a matrix taken earlier can be compared after the panel's own memory
	/// changes, as in the Look_At checks.
	/// </summary>
	internal static float[] M(float* m) { float[] r = new float[16]; for (int i = 0; i < 16; i++) r[i] = m[i]; return r; }

	internal static void Near(IEnumerable<double> expected, IEnumerable<double> actual)
	{
		double[] e = expected.ToArray(), a = actual.ToArray();
		Assert.Equal(e.Length, a.Length);
		for (int i = 0; i < e.Length; i++) Assert.True(Math.Abs(e[i] - a[i]) < 1e-4, $"[{i}] expected {e[i]}, got {a[i]}");
	}

	/// <summary>
	/// Runs body with a shown 200×150 panel, black, without grid, axis or tag unless setup says.
	/// </summary>
	internal static void Show(Action<TestPanel> body, Action<TestPanel> setup = null)
	{
		Ui.Run(() =>
		{
			using (Form form = new Form { ClientSize = new Size(200, 150) })
			{
				// Grid, axis and tag are off, so a black background leaves only what a test draws
				// to be counted.
				TestPanel panel = new TestPanel { Dock = DockStyle.Fill, BackColor = Color.Black, Draw_Grid = BOOLTYPE.False, Draw_Axis = BOOLTYPE.False, Viewport_Tag = BOOLTYPE.False };
				setup?.Invoke(panel);
				form.Controls.Add(panel);
				form.Show();
				Ui.Pump();
				body(panel);
			}
		});
	}

	/// <summary>
	/// Repaints the panel and gives what read saw in its Paint, before the swap.
	/// </summary>
	internal static T Paint<T>(TestPanel panel, Func<T> read)
	{
		T seen = default(T);
		bool painted = false;
		// The reader runs inside the Paint event, so it sees the frame before the swap.
		PaintEventHandler handler = (sender, e) => { seen = read(); painted = true; };
		panel.Paint += handler;
		panel.Invalidate();
		Ui.Pump(100);
		// The handler is removed so a later Paint call does not overwrite the result; if no Paint
		// ran during the pump, the assert fails.
		panel.Paint -= handler;
		Assert.True(painted, "no paint");
		return seen;
	}

	/// <summary>
	/// Turns the scene as Alt with a middle drag 30 px to the right does, painting on the way.
	/// </summary>
	private static void Turn(TestPanel panel)
	{
		// Alt is sent as the Menu key code with the Alt modifier; only Menu is released at the
		// end.
		panel.Key(Keys.Menu | Keys.Alt);
		panel.Down(100, 75);
		panel.Drag(130, 75);
		// This paint happens while the middle button is still down, between the drag and the
		// release.
		Paint(panel, () => 0);
		panel.Up(130, 75);
		panel.KeyRelease(Keys.Menu);
	}

	internal static void Text(string text, Action<IntPtr> draw)
	{
		// The added "\0" makes the ASCII bytes a C string. The pointer is fixed only while draw
		// runs.
		fixed (byte* p = Encoding.ASCII.GetBytes(text + "\0")) draw((IntPtr)p);
	}

	[Fact]
	public void PanelMakesItsContextAndClearsToBackColor()
	{
		Ui.Run(() =>
		{
			using (Form form = new Form { ClientSize = new Size(200, 150) })
			{
				HKGLAPPanelControl panel = new HKGLAPPanelControl { Dock = DockStyle.Fill, BackColor = Color.FromArgb(255, 0, 0), Draw_Grid = BOOLTYPE.False, Draw_Axis = BOOLTYPE.False };
				int[] centre = null;
				// The centre of the 200×150 client area, pixel (100, 75), is read inside Paint.
				panel.Paint += (sender, e) => centre = Ui.Pixel(panel.Width / 2, panel.Height / 2);
				form.Controls.Add(panel);
				form.Show();
				Ui.Pump();
				// Once the form is shown and pumped, the context exists, so making it current
				// gives 1.
				Assert.Equal(1, panel.MakeGLPanelCurrent());
				Assert.Equal(new[] { 255, 0, 0 }, centre);
			}
		});
	}

	[Fact]
	public void PanelDrawsGreyGridAndColouredCornerAxis()
	{
		Show(panel =>
		{
			// Grid pixels are grey at 128±1, and the axis lines are pure red, green at 192, and
			// blue within the top-left 80×80 corner.
			int[] seen = Paint(panel, () => new[] {
				Ui.Count(0, 0, 200, 150, (r, g, b) => r == g && g == b && Math.Abs(r - 128) <= 1),
				Ui.Count(0, 0, 80, 80, (r, g, b) => r == 255 && g == 0 && b == 0),
				Ui.Count(0, 0, 80, 80, (r, g, b) => r == 0 && g == 192 && b == 0),
				Ui.Count(0, 0, 80, 80, (r, g, b) => r == 0 && g == 0 && b == 255) });
			Assert.All(seen, count => Assert.True(count > 0));
		}, panel => { panel.Draw_Grid = BOOLTYPE.True; panel.Draw_Axis = BOOLTYPE.True; });
	}

	[Fact]
	public void PanelWithoutAFittingPixelFormatHasNoContextAndRaisesNoLoad()
	{
		bool loaded = false;
		Show(panel =>
		{
			Assert.False(loaded);
			// With Aux_Buffer on, the test expects no fitting pixel format: no context is made and
			// Load is never raised.
			Assert.Equal(0, panel.MakeGLPanelCurrent());
		}, panel => { panel.Aux_Buffer = BOOLTYPE.True; panel.Load += (sender, e) => loaded = true; });
	}

	[Fact]
	public void MouseAndKeysMoveTheView()
	{
		Show(panel =>
		{
			Paint(panel, () => 0);
			double[] p = V(panel.Camera_Position), x = V(panel.Camera_XDir), y = V(panel.Camera_YDir), z = V(panel.Camera_ZDir);
			panel.Down(100, 75);
			panel.Drag(110, 95); // slide: right 10, down 20 over SceneSlide_Resolution 100
			panel.Up(110, 95);
			panel.Wheel(120); // zoom: 120 over SceneZoom_Resolution 1000
			Paint(panel, () => 0);
			// A slide of 10 right and 20 down over a resolution of 100 gives -0.1 along X and +0.2
			// along Y. The wheel's 120 over 1000 gives -0.12 along Z.
			Near(new[] { 0, 1, 2 }.Select(i => p[i] - 0.1 * x[i] + 0.2 * y[i] - 0.12 * z[i]), V(panel.Camera_Position));

			Turn(panel);
			// An unturned trackball matrix has 1 in its first element; a turn about the vertical
			// lowers it.
			Assert.True(panel.TrackBall_Matrix()[0] < 0.999f);

			// Before Viewport_Change is on, T leaves the tag at User. After that, each letter of
			// "URLTBFV" picks the name at the same index, with V giving Back.
			panel.Key(Keys.T);
			Assert.Equal("User", panel.ViewTag());
			panel.Viewport_Change = BOOLTYPE.True;
			string[] names = { "User", "Right", "Left", "Top", "Bottom", "Front", "Back" };
			for (int i = 0; i < names.Length; i++)
			{
				panel.Key((Keys)"URLTBFV"[i]);
				Assert.Equal(names[i], panel.ViewTag());
			}
		});
	}

	[Fact]
	public void CameraCallsSetTheViewAndGettersGiveTheViewLastDrawn()
	{
		Show(panel =>
		{
			Turn(panel);
			float[] turned = M(panel.TrackBall_Matrix());
			// Passing false keeps the turned trackball matrix, while the default call resets it to
			// identity.
			panel.Look_At(0, 0, 5, 0, 0, 0, 0, 1, 0, false);
			Assert.Equal(turned, M(panel.TrackBall_Matrix()));
			panel.Look_At(0, 0, 5, 0, 0, 0, 0, 1, 0);
			Assert.Equal(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }, M(panel.TrackBall_Matrix()));

			// Camera getters report the view last drawn, so before the next paint z is not yet 5.
			Assert.NotEqual(5.0, V(panel.Camera_Position)[2], 3);
			Paint(panel, () => 0);
			Near(new double[] { 0, 0, 5, 1, 0, 0, 0, 1, 0, 0, 0, 1 }, V(panel.Camera_Position).Concat(V(panel.Camera_XDir)).Concat(V(panel.Camera_YDir)).Concat(V(panel.Camera_ZDir)));
			Near(new double[] { 0, 0, 5, 1, 0, 0, 0, 1, 0, 0, 0, 1 }, V(panel.ModelView_Position).Concat(V(panel.ModelView_XDir)).Concat(V(panel.ModelView_YDir)).Concat(V(panel.ModelView_ZDir)));
			double[] view = new double[16];
			fixed (double* m = view) panel.ModelView_Matrix(m);
			// For an eye at z=5, the column-major modelview keeps the z translation -5 in element
			// 14.
			Assert.Equal(-5.0, view[14]);
			// The overload without arguments returns the panel's own array, which must match the
			// copy just taken.
			double* live = panel.ModelView_Matrix();
			for (int i = 0; i < 16; i++) Assert.Equal(view[i], live[i]);
			float[] camera = new float[16], ball = new float[16];
			fixed (float* m = camera) panel.Camera_Matrix(m);
			fixed (float* m = ball) panel.TrackBall_Matrix(m);
			Assert.Equal(M(panel.Camera_Matrix()), camera);
			Assert.Equal(M(panel.TrackBall_Matrix()), ball);

			// The other panel is never shown. Sync_Viewport takes its view, which the next paint
			// reports as a camera at (3, 0, 0).
			using (TestPanel other = new TestPanel())
			{
				other.Look_At(3, 0, 0, 0, 0, 0, 0, 1, 0);
				panel.Sync_Viewport(other);
			}
			Paint(panel, () => 0);
			Near(new double[] { 3, 0, 0 }, V(panel.Camera_Position));

			panel.Reset_Viewport();
			Paint(panel, () => 0);
			// Reset_Viewport returns the camera to (8, 6, 10) and the tag to User.
			Near(new double[] { 8, 6, 10 }, V(panel.Camera_Position));
			Assert.Equal("User", panel.ViewTag());
		});
	}

	[Fact]
	public void TextIsDrawnInItsColourAndFollowsTheFontSetting()
	{
		Show(panel =>
		{
			Func<int[]> draw = () =>
			{
				// Without colour arguments the text uses the font colour, magenta from setup.
				// Draw_2D_Text draws in cyan, counted in the 100×40 box below the centre.
				Text("WWWW", s => panel.Draw_Ortho_2D_Text(10, 10, (sbyte*)s));
				Text("WW", s => panel.Draw_2D_Text(0, 0, (sbyte*)s, 0, 255, 255, 255));
				return new[] {
					Ui.Count(0, 0, 200, 60, (r, g, b) => r == 255 && g == 0 && b == 255),
					Ui.Count(100, 75, 100, 40, (r, g, b) => r == 0 && g == 255 && b == 255),
					Ui.Count(0, 0, 200, 60, (r, g, b) => r == 0 && g == 255 && b == 0) };
			};
			int[] small = Paint(panel, draw);
			Assert.True(small[0] > 0 && small[1] > 0);

			panel.Font2D_Enable = BOOLTYPE.False;
			// With Font2D_Enable off, neither call draws any text.
			Assert.Equal(new[] { 0, 0, 0 }, Paint(panel, draw));
			panel.Font2D_Enable = BOOLTYPE.True;

			Font2DTypePropertyEventArgs raised = null, sent = null;
			panel.Font2DTypePropertyChanged += (sender, e) => raised = e;
			panel.Font2D_Type.PropertyChanged += (sender, e) => sent = e;
			panel.Font2D_Type.Font = new Font("Arial", 24f);
			// The panel forwards the very event args the font object raised.
			Assert.Same(sent, raised);
			Assert.Equal(mcFont2DTypeProperty.Font, raised.Property);
			// At 24 points the magenta text lights more than twice the pixels it lit at 12.
			Assert.True(Paint(panel, draw)[0] > small[0] * 2);

			panel.Font2D_Type.Color = Color.FromArgb(0, 255, 0);
			Assert.Same(sent, raised);
			Assert.Equal(mcFont2DTypeProperty.Color, raised.Property);
			int[] seen = null;
			// This handler stays attached and nothing invalidates. The colour change alone has to
			// repaint for seen to fill, and the null-safe index fails the assert otherwise.
			panel.Paint += (sender, e) => seen = draw();
			Ui.Pump(100);
			Assert.True(seen?[2] > 0, "no repaint in the new colour");

			// A new font object is built at once and its later changes reach the panel.
			int big = seen[2];
			// A fresh object is 12-point, so a count under half the 24-point one shows the panel
			// rebuilt its text lists when the object was swapped.
			GARTETROFont2DType swapped = new GARTETROFont2DType { Color = Color.FromArgb(0, 255, 0) };
			panel.Font2D_Type = swapped;
			Assert.True(Paint(panel, draw)[2] < big / 2, "the 24 pt lists stayed");
			// The swapped object's later change still reaches the panel's
			// Font2DTypePropertyChanged, whose handler sets raised.
			swapped.Bold = FONTBOLD.BOLD;
			Assert.Equal(mcFont2DTypeProperty.Bold, raised.Property);
			panel.Font3D_Type = new GARTETROFont2DType();
			panel.Font3DTypePropertyChanged += (sender, e) => raised = e;
			// The 3D font setting forwards its changes the same way through
			// Font3DTypePropertyChanged.
			panel.Font3D_Type.Charset = FONTCHARSET.GREEK_SET;
			Assert.Equal(mcFont2DTypeProperty.Charset, raised.Property);
		}, panel => panel.Font2D_Type.Color = Color.FromArgb(255, 0, 255));
	}

	[Fact]
	public void ContextCallsAnswerBeforeAndAfterTheContextExists()
	{
		Show(panel =>
		{
			Assert.Equal(1, panel.MakeGLPanelCurrent());
			Assert.Equal(1, panel.IfGLPanelCurrent());
			// With a context present, making it current, checking it and swapping buffers all give
			// 1.
			Assert.Equal(1, panel.GLSwapBuffers());
			IntPtr context = (IntPtr)glap::Module1.wglGetCurrentContext();
			panel.MakeGLPanelNotCurrent();
			// After MakeGLPanelNotCurrent, IfGLPanelCurrent gives 0.
			Assert.Equal(0, panel.IfGLPanelCurrent());
			panel.MakeGLPanelCurrent();
			// Disposing the panel drops its context, so the current context changes and making the
			// panel current again gives 0.
			panel.Dispose();
			Assert.NotEqual(context, (IntPtr)glap::Module1.wglGetCurrentContext());
			Assert.Equal(0, panel.MakeGLPanelCurrent());
		}, panel =>
		{
			// Before the panel joins the form it has no context: MakeGLPanelCurrent and
			// GLSwapBuffers give 0, while IfGLPanelCurrent still gives 1.
			panel.MakeGLPanelNotCurrent();
			Assert.Equal(0, panel.MakeGLPanelCurrent());
			Assert.Equal(1, panel.IfGLPanelCurrent());
			Assert.Equal(0, panel.GLSwapBuffers());
		});
	}
}
