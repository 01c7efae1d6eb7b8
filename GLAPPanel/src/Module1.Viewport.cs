using System;

#pragma warning disable 1591

internal partial class Module1
{
	/// <summary>
	/// The preset views, by the number SetViewDirection takes: U, R, L, T, B, F, V. Each is an eye
	/// position looking at the origin, with its up vector; the first is the starting view.
	/// </summary>
	private static readonly string[] ViewNames = { "User", "Right", "Left", "Top", "Bottom", "Front", "Back" };
	private static readonly float[] ViewEyes = {
		8f, 6f, 10f,   15f, 0f, 0f,   -15f, 0f, 0f,   0f, 15f, 0f,   0f, -15f, 0f,   0f, 0f, 15f,   0f, 0f, -15f };
	private static readonly float[] ViewUps = {
		0f, 1f, 0f,   0f, 1f, 0f,   0f, 1f, 0f,   0f, 0f, -1f,   0f, 0f, 1f,   0f, 1f, 0f,   0f, 1f, 0f };
	private const int ViewportTitleLength = ViewportWidth - ViewportTitle;

	private static unsafe void SetIdentity(float* m)
	{
		for (int i = 0; i < 16; i++) m[i] = (i % 5 == 0) ? 1f : 0f;
	}

	/// <summary>
	/// Builds an empty viewport in place: every byte zero, then identity camera, trackball and
	/// cached modelview matrices, and camera axes along X, Y and Z.
	/// </summary>
	internal static unsafe HKViewport* ConstructViewport(HKViewport* e)
	{
		byte* b = (byte*)e;
		for (int i = 0; i < sizeof(HKViewport); i++) b[i] = 0;
		SetIdentity((float*)(b + ViewportCamera + CameraMatrix));
		SetIdentity((float*)(b + ViewportTrackBall + TrackBallMatrix));
		double* view = (double*)(b + ViewportViewMatrix);
		for (int i = 0; i < 16; i++) view[i] = (i % 5 == 0) ? 1d : 0d;
		SetVector3D((KC3DVector*)(b + ViewportCamera + CameraAxisX), 1f, 0f, 0f);
		SetVector3D((KC3DVector*)(b + ViewportCamera + CameraAxisY), 0f, 1f, 0f);
		SetVector3D((KC3DVector*)(b + ViewportCamera + CameraAxisZ), 0f, 0f, 1f);
		SetZoomLevel((KCCamera*)(b + ViewportCamera), 1f);
		return e;
	}

	/// <summary>
	/// Sizes the viewport, its camera and trackball without touching GL (no context exists yet),
	/// and sets the view numbered direction.
	/// </summary>
	internal static unsafe void InitViewport(HKViewport* e, int width, int height, int direction)
	{
		byte* b = (byte*)e;
		*(int*)(b + ViewportWidth) = width;
		*(int*)(b + ViewportHeight) = height;
		*(int*)(b + ViewportCamera + CameraWidth) = width;
		*(int*)(b + ViewportCamera + CameraHeight) = height;
		SetTrackBallSize((GARTETROTrackBall*)(b + ViewportTrackBall), width, height);
		double* projection = (double*)(b + ViewportCamera + CameraProjection);
		projection[0] = 45d;
		projection[1] = (double)width / height;
		projection[2] = 0.001d;
		projection[3] = 1000d;
		SetViewDirection(e, direction);
	}

	/// <summary>
	/// Moves the camera to preset view n (0 User … 6 Back; other numbers do nothing), clears the
	/// trackball rotation and names the view in the tag.
	/// </summary>
	internal static unsafe void SetViewDirection(HKViewport* e, int n)
	{
		if (n < 0 || n >= ViewNames.Length) { return; }
		LookAt(e, ViewEyes[3 * n], ViewEyes[3 * n + 1], ViewEyes[3 * n + 2], 0f, 0f, 0f,
			ViewUps[3 * n], ViewUps[3 * n + 1], ViewUps[3 * n + 2], true);
		sbyte* title = GetViewportTitle(e);
		string name = ViewNames[n];
		for (int i = 0; i < ViewportTitleLength; i++) title[i] = (sbyte)(i < name.Length ? name[i] : 0);
	}

	/// <summary>
	/// Places the camera at the eye looking at the centre: Z points from the centre to the eye, X
	/// is up × Z and Y is Z × X. clearTrack also drops the trackball rotation.
	/// </summary>
	internal static unsafe void LookAt(HKViewport* e, float ex, float ey, float ez, float lx, float ly, float lz, float ux, float uy, float uz, bool clearTrack)
	{
		KCCamera* camera = (KCCamera*)((byte*)e + ViewportCamera);
		KC3DVector* axisX = (KC3DVector*)((byte*)camera + CameraAxisX);
		KC3DVector* axisY = (KC3DVector*)((byte*)camera + CameraAxisY);
		KC3DVector* axisZ = (KC3DVector*)((byte*)camera + CameraAxisZ);
		KC3DVector up;
		SetVector3D(&up, ux, uy, uz);
		SetVector3D(axisZ, ex - lx, ey - ly, ez - lz);
		NormalizeVector3D(axisZ);
		CrossVector3D(&up, axisX, axisZ);
		NormalizeVector3D(axisX);
		CrossVector3D(axisZ, axisY, axisX);
		SetPoint3D((KC3DPoint*)((byte*)camera + CameraPosition), ex, ey, ez);
		UpdateCameraMatrix(camera);
		if (clearTrack)
		{
			GARTETROTrackBall* ball = (GARTETROTrackBall*)((byte*)e + ViewportTrackBall);
			SetIdentity((float*)((byte*)ball + TrackBallMatrix));
			*(float*)((byte*)ball + TrackBallAngle) = 0f;
		}
	}

	/// <summary>
	/// Rebuilds the column-major view matrix from the camera's axes (its rows) and position.
	/// </summary>
	internal static unsafe void UpdateCameraMatrix(KCCamera* e)
	{
		float* m = (float*)((byte*)e + CameraMatrix);
		float* p = (float*)((byte*)e + CameraPosition);
		for (int row = 0; row < 3; row++)
		{
			float* axis = (float*)((byte*)e + CameraAxisX + 12 * row);
			m[row] = axis[0];
			m[4 + row] = axis[1];
			m[8 + row] = axis[2];
			m[12 + row] = -(axis[0] * p[0] + axis[1] * p[1] + axis[2] * p[2]);
			m[3 + 4 * row] = 0f;
		}
		m[15] = 1f;
	}

	/// <summary>
	/// One drag step: the new hemisphere vector, the axis start × current and the angle between
	/// them in degrees, for GetTrackBallMatrix to fold in; the current vector becomes the start.
	/// </summary>
	internal static unsafe void DragTrackBall(GARTETROTrackBall* e, int mx, int my)
	{
		if (*((byte*)e + TrackBallDragging) == 0) { return; }
		KC3DVector current;
		MapToHemisphere(mx, my, *(int*)((byte*)e + TrackBallWidth), *(int*)((byte*)e + TrackBallHeight), (float*)&current);
		KC3DVector* start = (KC3DVector*)e;
		CrossVector3D(start, (KC3DVector*)((byte*)e + TrackBallAxis), &current);
		float dot = DotVector3D(start, &current);
		*(float*)((byte*)e + TrackBallAngle) = (float)(Math.Acos(Math.Min(1f, dot)) * 180d / FloatPi);
		CopyVector3D(start, &current);
	}

	/// <summary>
	/// The vector's direction in radians, from 0 up to 2π counter-clockwise from +X.
	/// </summary>
	internal static unsafe float GetVector2DRadians(KC2DVector* e)
	{
		float* v = (float*)e;
		double angle = Math.Atan2(v[1], v[0]);
		return (float)(angle < 0d ? angle + 2d * FloatPi : angle);
	}

	/// <summary>
	/// The direction of the vector projected onto the plane that drops axis (1 X, 2 Y, 3 Z).
	/// </summary>
	internal static unsafe float GetVector3DRadians(KC3DVector* e, uint axis)
	{
		KC2DPoint p;
		ResetPoint2D(&p);
		ProjectPoint2D(&p, (KC3DPoint*)e, axis);
		return GetVector2DRadians((KC2DVector*)&p);
	}

	/// <summary>
	/// Gives dst the camera and trackball rotation of src; dst keeps its own size.
	/// </summary>
	internal static unsafe void SyncViewport(HKViewport* dst, HKViewport* src)
	{
		byte* d = (byte*)dst;
		byte* s = (byte*)src;
		for (int i = 0; i < CameraProjection; i++) d[ViewportCamera + i] = s[ViewportCamera + i];
		for (int i = 0; i < 64; i++) d[ViewportTrackBall + TrackBallMatrix + i] = s[ViewportTrackBall + TrackBallMatrix + i];
		*(float*)(d + ViewportTrackBall + TrackBallAngle) = 0f;
	}

	internal static unsafe void GetTrackBallRotation(HKViewport* e, float* m)
	{
		float* source = GetTrackBallRotation(e);
		for (int i = 0; i < 16; i++) m[i] = source[i];
	}

	internal static unsafe void GetCameraMatrix(HKViewport* e, float* m)
	{
		float* source = GetCameraMatrix(e);
		for (int i = 0; i < 16; i++) m[i] = source[i];
	}

	internal static unsafe void GetViewMatrixD(HKViewport* e, double* m)
	{
		double* source = GetViewMatrixD(e);
		for (int i = 0; i < 16; i++) m[i] = source[i];
	}

	internal static unsafe void GetCameraPositionF(HKViewport* e, float* r) { double* d = stackalloc double[3]; GetCameraPosition(e, d); ToFloat3(d, r); }
	internal static unsafe void GetRightAxisF(HKViewport* e, float* r) { double* d = stackalloc double[3]; GetRightAxis(e, d); ToFloat3(d, r); }
	internal static unsafe void GetUpAxisF(HKViewport* e, float* r) { double* d = stackalloc double[3]; GetUpAxis(e, d); ToFloat3(d, r); }
	internal static unsafe void GetBackwardAxisF(HKViewport* e, float* r) { double* d = stackalloc double[3]; GetBackwardAxis(e, d); ToFloat3(d, r); }

	private static unsafe void ToFloat3(double* d, float* r)
	{
		r[0] = (float)d[0];
		r[1] = (float)d[1];
		r[2] = (float)d[2];
	}
}

#pragma warning restore 1591
