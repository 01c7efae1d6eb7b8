extern alias glap;
using System;
using System.Linq;
using System.Windows.Forms;
using glap::GLAPPanel;
using Xunit;

public unsafe class ViewportRuleTests
{
	// Byte offsets from Module1.Geometry.cs: the camera (at 144) and the trackball's axis and angle.
	private const int Position = 144 + 8, AxisX = 144 + 20, AxisY = 144 + 32, AxisZ = 144 + 44, CameraMatrix = 144 + 56;
	private const int TrackAxis = 12, TrackAngle = 24;

	private static double[] At(byte* b, int offset, int count) => Enumerable.Range(0, count).Select(i => (double)((float*)(b + offset))[i]).ToArray();

	private static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };

	private static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];

	private static glap::HKViewport* Viewport(byte* b, int view)
	{
		glap::HKViewport* vp = glap::Module1.ConstructViewport((glap::HKViewport*)b);
		glap::Module1.InitViewport(vp, 200, 100, view);
		return vp;
	}

	[Theory]
	[InlineData(150, 50, 0, 1, 0)] // right: about +Y
	[InlineData(50, 50, 0, -1, 0)] // left: about -Y
	[InlineData(100, 25, -1, 0, 0)] // up: about -X
	[InlineData(100, 75, 1, 0, 0)] // down: about +X
	public void TrackBallDragFromTheCentreTurnsAboutTheAxisAcrossIt(int mx, int my, int ax, int ay, int az)
	{
		fixed (byte* b = new byte[108])
		{
			glap::GARTETROTrackBall* ball = (glap::GARTETROTrackBall*)b;
			glap::Module1.SetTrackBallSize(ball, 200, 100);
			glap::Module1.DragTrackBall(ball, mx, my); // no drag started: axis and angle stay 0
			Assert.Equal(new double[4], At(b, TrackAxis, 4));

			glap::Module1.StartTrackBallDrag(ball, 100, 50, 2);
			glap::Module1.DragTrackBall(ball, mx, my);
			double[] axis = At(b, TrackAxis, 3);
			double length = Math.Sqrt(Dot(axis, axis));
			PanelTests.Near(new double[] { ax, ay, az }, axis.Select(c => c / length));
			// Half way to the edge: (0.5, 0, cos 45°) against (0, 0, 1), 35.26°.
			Assert.Equal(35.264, At(b, TrackAngle, 1)[0], 0.001);

			glap::Module1.DragTrackBall(ball, mx, my); // the start moved along: no further turn
			Assert.True(At(b, TrackAngle, 1)[0] < 0.1);
		}
	}

	[Fact]
	public void PanAndZoomMoveTheCameraAlongItsOwnAxes()
	{
		fixed (byte* b = new byte[440])
		{
			glap::HKViewport* vp = Viewport(b, 3); // Top: eye (0, 15, 0), X = +x, Y = -z, Z = +y
			glap::Module1.BeginPan(vp, 50, 50);
			glap::Module1.PanCamera(vp, 60, 70, 100f); // right 10, down 20: -0.1 X, +0.2 Y
			glap::Module1.PanCamera(vp, 60, 70, 100f); // the anchor moved along: no more
			PanelTests.Near(new[] { -0.1, 15, -0.2 }, At(b, Position, 3));
			glap::Module1.ZoomCamera(vp, 120, 60f); // -2 along Z
			PanelTests.Near(new[] { -0.1, 13, -0.2 }, At(b, Position, 3));
			// The view matrix (column-major) has the axes as rows and moves the eye to the origin.
			PanelTests.Near(new[] { 1, 0, 0, 0, 0, 0, 1, 0, 0, -1, 0, 0, 0.1, -0.2, -13, 1 }, At(b, CameraMatrix, 16));
		}
	}

	[Theory]
	[InlineData(0, "User", 8, 6, 10, 0, 1, 0)]
	[InlineData(1, "Right", 15, 0, 0, 0, 1, 0)]
	[InlineData(2, "Left", -15, 0, 0, 0, 1, 0)]
	[InlineData(3, "Top", 0, 15, 0, 0, 0, -1)]
	[InlineData(4, "Bottom", 0, -15, 0, 0, 0, 1)]
	[InlineData(5, "Front", 0, 0, 15, 0, 1, 0)]
	[InlineData(6, "Back", 0, 0, -15, 0, 1, 0)]
	public void PresetViewIsNamedAndLooksAtTheOriginFromItsEye(int view, string name, double ex, double ey, double ez, double ux, double uy, double uz)
	{
		fixed (byte* b = new byte[440])
		{
			glap::HKViewport* vp = Viewport(b, view);
			glap::Module1.SetViewDirection(vp, 7); // not a view: nothing changes
			Assert.Equal(name, new string(glap::Module1.GetViewportTitle(vp)));
			double[] eye = { ex, ey, ez };
			PanelTests.Near(eye, At(b, Position, 3));
			AssertCameraFrame(b, eye, new double[3], new[] { ux, uy, uz });
		}
	}

	[Fact]
	public void LookAtWithASlantedUpStillGivesAUnitFrame()
	{
		fixed (byte* b = new byte[440])
		{
			glap::Module1.LookAt(Viewport(b, 0), 4, 5, 6, 1, 1, 1, 1, 1, 0, true);
			AssertCameraFrame(b, new double[] { 4, 5, 6 }, new double[] { 1, 1, 1 }, new double[] { 1, 1, 0 });
		}
	}

	/// <summary>
	/// Z points from the centre to the eye (the view runs along -Z), X is square to up, Y leans
	/// towards up, and X, Y, Z are a right-handed orthonormal frame.
	/// </summary>
	private static void AssertCameraFrame(byte* b, double[] eye, double[] centre, double[] up)
	{
		double[] x = At(b, AxisX, 3), y = At(b, AxisY, 3), z = At(b, AxisZ, 3);
		double[] back = eye.Select((e, i) => e - centre[i]).ToArray();
		double distance = Math.Sqrt(Dot(back, back));
		PanelTests.Near(back.Select(c => c / distance), z);
		PanelTests.Near(new[] { 1.0, 1, 1, 0, 0, 0 }, new[] { Dot(x, x), Dot(y, y), Dot(z, z), Dot(x, y), Dot(y, z), Dot(x, up) });
		PanelTests.Near(z, Cross(x, y));
		Assert.True(Dot(y, up) > 0);
	}

	[Theory]
	[InlineData(1f, 0f, 0.0)]
	[InlineData(1f, 1f, Math.PI / 4)]
	[InlineData(-1f, 1f, 3 * Math.PI / 4)]
	[InlineData(-1f, -1f, 5 * Math.PI / 4)]
	[InlineData(0f, -1f, 3 * Math.PI / 2)]
	[InlineData(1f, -1f, 7 * Math.PI / 4)]
	public void DirectionRunsCounterClockwiseFromXBetweenZeroAndTwoPi(float x, float y, double radians)
	{
		float* v = stackalloc float[2] { x, y };
		Assert.Equal(radians, glap::Module1.GetVector2DRadians((glap::KC2DVector*)v), 1e-5);
	}

	[Theory]
	[InlineData(1u, -2f, 3f)] // drops X
	[InlineData(2u, 1f, 3f)] // drops Y
	[InlineData(3u, 1f, -2f)] // drops Z
	[InlineData(0u, 0f, 0f)] // no such axis
	public void ProjectedDirectionDropsTheNumberedAxis(uint axis, float u, float v)
	{
		float* p = stackalloc float[5] { 1f, -2f, 3f, u, v };
		Assert.Equal(glap::Module1.GetVector2DRadians((glap::KC2DVector*)(p + 3)), glap::Module1.GetVector3DRadians((glap::KC3DVector*)p, axis));
	}

	[Theory]
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.None, Keys.None, false, "pan")] // plain drag pans
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.None, Keys.Alt, false, "turn")] // tracking wins
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.None, Keys.Alt, true, "pan")] // Alt up: None still pans
	[InlineData(KEYMODIFIERS.None, KEYMODIFIERS.None, Keys.None, true, "turn")] // None tracks even after a key up
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.Ctrl, Keys.None, false, "none")]
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.Ctrl, Keys.Control, false, "pan")]
	[InlineData(KEYMODIFIERS.Alt, KEYMODIFIERS.Ctrl, Keys.Control, true, "none")] // Ctrl up
	[InlineData(KEYMODIFIERS.Shift, KEYMODIFIERS.Ctrl, Keys.Control | Keys.Shift, false, "none")] // must match exactly
	public void MiddleButtonStartsTheGestureWhoseModifierIsDown(KEYMODIFIERS track, KEYMODIFIERS slide, Keys held, bool released, string gesture)
	{
		Ui.Run(() =>
		{
			using (TestPanel panel = new TestPanel { Track_KeyBtn = track, SceneSlide_KeyBtn = slide })
			{
				if (held != Keys.None) panel.Key(Keys.ShiftKey | held);
				if (released) panel.KeyRelease(Keys.ShiftKey);
				panel.Down(50, 50);
				// Module1.Geometry.cs: the rotating flag is at 432, the panning flag at 433.
				Assert.Equal(gesture, panel.Viewport[432] != 0 ? "turn" : panel.Viewport[433] != 0 ? "pan" : "none");
			}
		});
	}
}
