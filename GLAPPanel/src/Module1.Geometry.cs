/*
 * Reads and writes fields of native viewport, camera and trackball objects through fixed byte
 * offsets, and drives the OpenGL fixed-function matrix stacks from them. A viewport embeds a
 * camera and a trackball, so viewport helpers add two offsets and pass the inner pointer on. Mouse
 * handlers set the rotating or panning flag and update trackball or camera state.
 * ApplyViewTransform then loads the camera matrix, folds in the trackball rotation and caches the
 * modelview result, which the position and axis getters read. The remaining methods are
 * float-precision math wrappers and in-place 2D and 3D point and vector routines.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

internal partial class Module1
{
	/// <summary>
	/// Standard OpenGL enum values, passed to the imported gl* functions.
	/// </summary>
	private const uint GL_ONE = 1;
	private const uint GL_DEPTH_BUFFER_BIT = 0x0100;
	private const uint GL_SRC_ALPHA = 0x0302;
	private const uint GL_DEPTH_TEST = 0x0B71;
	private const uint GL_MODELVIEW_MATRIX = 0x0BA6;
	private const uint GL_BLEND = 0x0BE2;
	private const uint GL_MODELVIEW = 0x1700;
	private const uint GL_PROJECTION = 0x1701;
	private const uint GL_COLOR_BUFFER_BIT = 0x4000;

	/// <summary>
	/// Pi rounded to single precision and held as a double. Radian-to-degree conversions divide by
	/// it, so pi/2 radians gives about 90 degrees.
	/// </summary>
	private const double FloatPi = 3.1415927410125732;

	/// <summary>
	/// Byte offset of the message string inside both native exception types read below.
	/// </summary>
	private const int ErrorMessageOffset = 12;

	/// <summary>
	/// Byte offsets of fields inside a native viewport object. The camera block runs from 144 to
	/// 304. The cached view matrix of 16 doubles runs from 304 to 432, where the two one-byte mode
	/// flags begin.
	/// </summary>
	private const int ViewportTitle = 4;
	private const int ViewportWidth = 20;
	private const int ViewportHeight = 24;
	private const int ViewportPanStart = 28;
	private const int ViewportTrackBall = 36;
	private const int ViewportCamera = 144;
	private const int ViewportViewMatrix = 304;
	private const int ViewportRotating = 432;
	private const int ViewportPanning = 433;

	/// <summary>
	/// Byte offsets relative to the start of a camera. Position and the three axes are 3 floats
	/// each, the matrix is 16 floats (56 to 120), and the projection parameters are 4 doubles (120
	/// to 152).
	/// </summary>
	private const int CameraZoom = 0;
	private const int CameraRotation = 4;
	private const int CameraPosition = 8;
	private const int CameraAxisX = 20;
	private const int CameraAxisY = 32;
	private const int CameraAxisZ = 44;
	private const int CameraMatrix = 56;
	private const int CameraProjection = 120;
	private const int CameraWidth = 152;
	private const int CameraHeight = 156;

	/// <summary>
	/// Byte offsets relative to the start of a trackball. Offset 0 holds the 3-float hemisphere
	/// vector written by StartTrackBallDrag, and the accumulated rotation is 16 floats from 40 to
	/// 104.
	/// </summary>
	private const int TrackBallAxis = 12;
	private const int TrackBallAngle = 24;
	private const int TrackBallHeight = 28;
	private const int TrackBallWidth = 32;
	private const int TrackBallMatrix = 40;
	private const int TrackBallDragging = 104;

	/// <summary>
	/// Both readers pass the native string at ErrorMessageOffset inside the exception to GetCString
	/// and return its character pointer.
	/// </summary>
	internal static unsafe sbyte* GetLogicErrorMessage(std.logic_error* e) { return GetCString((std.NativeString*)((byte*)e + ErrorMessageOffset)); }
	internal static unsafe sbyte* GetRuntimeErrorMessage(std.runtime_error* e) { return GetCString((std.NativeString*)((byte*)e + ErrorMessageOffset)); }

	internal static unsafe void MarshalString(string s, std.NativeString* os)
	{
		// The string is converted to ANSI in unmanaged memory and handed to AssignCString. The
		// buffer is freed as soon as that call returns, so it exists only for the duration of the
		// call.
		var mem = Marshal.StringToHGlobalAnsi(s);

		AssignCString(os, (sbyte*)mem.ToPointer());

		Marshal.FreeHGlobal(mem);
	}

	/// <summary>
	/// Forwards to the ANSI MessageBoxA, so text and caption must be null-terminated 8-bit strings.
	/// </summary>
	internal static unsafe int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
	{
		return MessageBoxA(hWnd, lpText, lpCaption, uType);
	}

	/// <summary>
	/// The title is stored inline at ViewportTitle, so the returned pointer points into the
	/// viewport itself rather than to a copy.
	/// </summary>
	internal static unsafe sbyte* GetViewportTitle(HKViewport* e)
	{
		return (sbyte*)((byte*)e + ViewportTitle);
	}

	/// <summary>
	/// Pair with EndViewportOverlay. Both work on the embedded camera, and the overlay draws in
	/// window pixels using the camera's stored width and height.
	/// </summary>
	internal static unsafe void BeginViewportOverlay(HKViewport* e)
	{
		BeginOrthoView((KCCamera*)((byte*)e + ViewportCamera));
	}

	internal static unsafe void EndViewportOverlay(HKViewport* e)
	{
		EndOrthoView((KCCamera*)((byte*)e + ViewportCamera));
	}

	internal static unsafe float* GetCameraMatrix(KCCamera* e)
	{
		return (float*)((byte*)e + CameraMatrix);
	}

	/// <summary>
	/// Width and height are stored twice, once in the viewport and once in its camera, because
	/// BeginOrthoView reads the camera copy. The trackball size, GL viewport and a 45-degree
	/// perspective with near 0.001 and far 1000 are then refreshed. Example: 800 by 600 gives an
	/// aspect of 1.3333.
	/// </summary>
	internal static unsafe void ResizeViewport(HKViewport* e, int width, int height)
	{
		*(int*)((byte*)e + ViewportWidth) = width;
		*(int*)((byte*)e + ViewportHeight) = height;

		*(int*)((byte*)e + ViewportCamera + CameraWidth) = width;
		*(int*)((byte*)e + ViewportCamera + CameraHeight) = height;
		float aspect = (float)((double)width / height);

		SetTrackBallSize((GARTETROTrackBall*)((byte*)e + ViewportTrackBall), width, height);
		glViewport(0, 0, *(int*)((byte*)e + ViewportWidth), *(int*)((byte*)e + ViewportHeight));
		// SetPerspective leaves the modelview matrix at identity, so the view transform must be
		// applied again before drawing.
		SetPerspective((KCCamera*)((byte*)e + ViewportCamera), 45f, aspect, 0.001f, 1000f);
	}

	internal static unsafe void ResetViewport(HKViewport* e)
	{
		// Delegates to SetViewDirection with direction 0.
		SetViewDirection(e, 0);
	}

	/// <summary>
	/// Copies the stored viewport size into the trackball again, so MapToHemisphere scales mouse
	/// positions to the current window.
	/// </summary>
	internal static unsafe void RefreshTrackBallSize(HKViewport* e)
	{
		SetTrackBallSize((GARTETROTrackBall*)((byte*)e + ViewportTrackBall), *(int*)((byte*)e + ViewportWidth), *(int*)((byte*)e + ViewportHeight));
	}

	/// <summary>
	/// Order matters here. The camera matrix is loaded first, the trackball rotation is multiplied
	/// after it, and the combined modelview is then copied into the viewport's double matrix.
	/// GetCameraPosition and the axis getters read that cached copy, so they reflect the view as of
	/// the last call here.
	/// </summary>
	internal static unsafe void ApplyViewTransform(HKViewport* e)
	{
		LoadCameraMatrix((KCCamera*)((byte*)e + ViewportCamera));
		// GetTrackBallMatrix folds the current drag angle into the stored rotation every time it
		// runs, so each call here during a drag advances the stored rotation.
		glMultMatrixf(GetTrackBallMatrix((GARTETROTrackBall*)((byte*)e + ViewportTrackBall)));
		glGetDoublev(GL_MODELVIEW_MATRIX, (double*)((byte*)e + ViewportViewMatrix));
	}

	/// <summary>
	/// Rotating and panning are kept mutually exclusive: starting a rotation clears the panning
	/// flag. Button code 2 is passed to the trackball.
	/// </summary>
	internal static unsafe void BeginTrackBallDrag(HKViewport* e, int mx, int my)
	{
		StartTrackBallDrag((GARTETROTrackBall*)((byte*)e + ViewportTrackBall), mx, my, 2);
		*((byte*)e + ViewportRotating) = 1;
		*((byte*)e + ViewportPanning) = 0;
	}

	internal static unsafe void MoveTrackBall(HKViewport* e, int mx, int my)
	{
		DragTrackBall((GARTETROTrackBall*)((byte*)e + ViewportTrackBall), mx, my);
	}

	/// <summary>
	/// Clears only the rotating flag. StopTrackBallDrag also zeroes the angle, so later
	/// GetTrackBallMatrix calls leave the stored rotation unchanged.
	/// </summary>
	internal static unsafe void EndTrackBallDrag(HKViewport* e, int mx, int my)
	{
		StopTrackBallDrag((GARTETROTrackBall*)((byte*)e + ViewportTrackBall), mx, my, 2);
		*((byte*)e + ViewportRotating) = 0;
	}

	/// <summary>
	/// The pan start is stored as two floats at ViewportPanStart, and starting a pan clears the
	/// rotating flag.
	/// </summary>
	internal static unsafe void BeginPan(HKViewport* e, int mx, int my)
	{
		SetPoint2D((KC2DPoint*)((byte*)e + ViewportPanStart), mx, my);
		*((byte*)e + ViewportPanning) = 1;
		*((byte*)e + ViewportRotating) = 0;
	}

	/// <summary>
	/// Pans incrementally. The mouse move since the last stored point is divided by len and moves
	/// the camera along its own X and Y axes, with X negated and Y not. The stored point is then
	/// replaced with the current mouse position. Example: start (100,100), mouse (110,95) and len
	/// 10 give TranslateCamera(-1, -0.5, 0) and a new start of (110,95).
	/// </summary>
	internal static unsafe void PanCamera(HKViewport* e, int mx, int my, float len)
	{
		float* start = (float*)((byte*)e + ViewportPanStart);
		float y = my;
		float x = mx;
		TranslateCamera((KCCamera*)((byte*)e + ViewportCamera), -(float)(((double)x - start[0]) / len), (float)(((double)y - start[1]) / len), 0f);
		start[0] = x;
		start[1] = y;
	}

	internal static unsafe void EndPan(HKViewport* e)
	{
		*((byte*)e + ViewportPanning) = 0;
	}

	/// <summary>
	/// Unlike PanCamera, the move is given directly as dx and dy with no division. The stored pan
	/// point is set to ix and iy for the next PanCamera call.
	/// </summary>
	internal static unsafe void PanCameraTo(HKViewport* e, float dx, float dy, int ix, int iy)
	{
		float* start = (float*)((byte*)e + ViewportPanStart);
		TranslateCamera((KCCamera*)((byte*)e + ViewportCamera), -dx, dy, 0f);
		start[0] = ix;
		start[1] = iy;
	}

	/// <summary>
	/// A positive delta moves the camera along its negative Z axis by delta/len. For example, 120
	/// with len 60 gives -2.
	/// </summary>
	internal static unsafe void ZoomCamera(HKViewport* e, int delta, float len)
	{
		TranslateCamera((KCCamera*)((byte*)e + ViewportCamera), 0f, 0f, -(float)((double)delta / len));
	}

	/// <summary>
	/// Both return pointers into the live object, so writing through them changes the stored
	/// trackball rotation or camera matrix.
	/// </summary>
	internal static unsafe float* GetTrackBallRotation(HKViewport* e)
	{
		return (float*)((byte*)e + ViewportTrackBall + TrackBallMatrix);
	}

	internal static unsafe float* GetCameraMatrix(HKViewport* e)
	{
		return (float*)((byte*)e + ViewportCamera + CameraMatrix);
	}

	/// <summary>
	/// Recovers the eye position from the cached view matrix as minus the transposed rotation times
	/// the translation. The matrix is read column-major, with translation in m[12..14]. Example:
	/// identity rotation with translation (0,0,-5) gives (0,0,5). ApplyViewTransform must have run
	/// for the result to be current.
	/// </summary>
	internal static unsafe void GetCameraPosition(HKViewport* e, double* r)
	{
		double* m = (double*)((byte*)e + ViewportViewMatrix);
		r[0] = (m[0] * m[12] + m[1] * m[13] + m[2] * m[14]) * -1d;
		r[1] = (m[4] * m[12] + m[5] * m[13] + m[6] * m[14]) * -1d;
		r[2] = (m[8] * m[12] + m[9] * m[13] + m[10] * m[14]) * -1d;
	}

	/// <summary>
	/// The first row of the cached view rotation (m[0], m[4], m[8]) is the camera's right axis in
	/// world space. The next two getters read the second and third rows for up and backward.
	/// </summary>
	internal static unsafe void GetRightAxis(HKViewport* e, double* r)
	{
		double* m = (double*)((byte*)e + ViewportViewMatrix);
		r[0] = m[0];
		r[1] = m[4];
		r[2] = m[8];
	}

	internal static unsafe void GetUpAxis(HKViewport* e, double* r)
	{
		double* m = (double*)((byte*)e + ViewportViewMatrix);
		r[0] = m[1];
		r[1] = m[5];
		r[2] = m[9];
	}

	internal static unsafe void GetBackwardAxis(HKViewport* e, double* r)
	{
		double* m = (double*)((byte*)e + ViewportViewMatrix);
		r[0] = m[2];
		r[1] = m[6];
		r[2] = m[10];
	}

	internal static unsafe double* GetViewMatrixD(HKViewport* e)
	{
		return (double*)((byte*)e + ViewportViewMatrix);
	}

	/// <summary>
	/// C-style math names mapped onto System.Math: the argument is widened to double and the result
	/// rounded back to float.
	/// </summary>
	internal static float cosf(float _X)
	{
		return (float)global::System.Math.Cos((double)_X);
	}

	internal static float sinf(float _X)
	{
		return (float)global::System.Math.Sin((double)_X);
	}

	internal static float cos(float _X)
	{
		return (float)global::System.Math.Cos((double)_X);
	}

	internal static float sin(float _X)
	{
		return (float)global::System.Math.Sin((double)_X);
	}

	/// <summary>
	/// Switches to the modelview stack and replaces it with the camera matrix. Callers that
	/// multiply further matrices rely on modelview being current afterwards.
	/// </summary>
	internal static unsafe void LoadCameraMatrix(KCCamera* e)
	{
		glMatrixMode(GL_MODELVIEW);
		glLoadIdentity();
		glMultMatrixf((float*)((byte*)e + CameraMatrix));
	}

	/// <summary>
	/// These point into the camera itself: at its position and at its X, Y and Z axes.
	/// </summary>
	internal static unsafe KC3DVector* GetCameraPositionVector(KCCamera* e)
	{
		return (KC3DVector*)((byte*)e + CameraPosition);
	}

	internal static unsafe KC3DVector* GetCameraAxisX(KCCamera* e)
	{
		return (KC3DVector*)((byte*)e + CameraAxisX);
	}

	internal static unsafe KC3DVector* GetCameraAxisY(KCCamera* e)
	{
		return (KC3DVector*)((byte*)e + CameraAxisY);
	}

	internal static unsafe KC3DVector* GetCameraAxisZ(KCCamera* e)
	{
		return (KC3DVector*)((byte*)e + CameraAxisZ);
	}

	/// <summary>
	/// The offset is given in camera-local axes and turned into a world move by adding x·X + y·Y +
	/// z·Z to the position. UpdateCameraMatrix is then called with the updated camera.
	/// </summary>
	internal static unsafe void TranslateCamera(KCCamera* e, float x, float y, float z)
	{
		float* position = (float*)((byte*)e + CameraPosition);
		float* axisX = (float*)((byte*)e + CameraAxisX);
		float* axisY = (float*)((byte*)e + CameraAxisY);
		float* axisZ = (float*)((byte*)e + CameraAxisZ);
		// Each component is summed in double and rounded to float once, when it is stored.
		SetPoint3D((KC3DPoint*)position,
			(float)((double)axisX[0] * x + (double)axisY[0] * y + (double)axisZ[0] * z + position[0]),
			(float)((double)axisX[1] * x + (double)axisY[1] * y + (double)axisZ[1] * z + position[1]),
			(float)((double)axisX[2] * x + (double)axisY[2] * y + (double)axisZ[2] * z + position[2]));
		UpdateCameraMatrix(e);
	}

	/// <summary>
	/// Stores field of view, aspect and clip planes as doubles in the camera and rebuilds the
	/// projection with gluPerspective from those stored values. It ends with the modelview stack
	/// current and reset to identity.
	/// </summary>
	internal static unsafe void SetPerspective(KCCamera* e, float angle, float aspect, float znear, float zfar)
	{
		double* projection = (double*)((byte*)e + CameraProjection);
		projection[0] = angle;
		projection[1] = aspect;
		projection[2] = znear;
		projection[3] = zfar;

		glMatrixMode(GL_PROJECTION);
		glLoadIdentity();
		gluPerspective(projection[0], projection[1], projection[2], projection[3]);
		glMatrixMode(GL_MODELVIEW);
		glLoadIdentity();
	}

	/// <summary>
	/// Plain getter and setter for the float zoom value at the start of the camera. The rotation
	/// accessors below work the same way on the next float.
	/// </summary>
	internal static unsafe float GetZoomLevel(KCCamera* e)
	{ return *(float*)((byte*)e + CameraZoom); }

	internal static unsafe void SetZoomLevel(KCCamera* e, float zoom)
	{ *(float*)((byte*)e + CameraZoom) = zoom; }

	internal static unsafe void SetRotationAngle(KCCamera* e, float rotate)
	{ *(float*)((byte*)e + CameraRotation) = rotate; }

	internal static unsafe float GetRotationAngle(KCCamera* e)
	{ return *(float*)((byte*)e + CameraRotation); }

	/// <summary>
	/// Must be paired with EndOrthoView, which pops exactly what this pushes. Color and
	/// depth-buffer state is saved, blending becomes additive with source alpha, depth testing is
	/// turned off, and both matrices are pushed. The projection maps one unit to one pixel with the
	/// origin at the bottom left and depth from -10 to 10.
	/// </summary>
	internal static unsafe void BeginOrthoView(KCCamera* e)
	{
		glPushAttrib(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
		glBlendFunc(GL_SRC_ALPHA, GL_ONE);
		glEnable(GL_BLEND);
		glDisable(GL_DEPTH_TEST);
		glMatrixMode(GL_PROJECTION);
		glPushMatrix();
		glLoadIdentity();
		glOrtho(0.0, *(int*)((byte*)e + CameraWidth), 0.0, *(int*)((byte*)e + CameraHeight), -10.0, 10.0);
		glMatrixMode(GL_MODELVIEW);
		glPushMatrix();
		glLoadIdentity();
	}

	/// <summary>
	/// Pops projection, then modelview, then restores the blend and depth-test state saved by
	/// BeginOrthoView, leaving modelview current.
	/// </summary>
	internal static unsafe void EndOrthoView(KCCamera* e)
	{
		glMatrixMode(GL_PROJECTION);
		glPopMatrix();
		glMatrixMode(GL_MODELVIEW);
		glPopMatrix();
		glPopAttrib();
	}

	/// <summary>
	/// Same widening to double and rounding back to float as the wrappers above.
	/// </summary>
	internal static float fabsf(float _X)
	{
		return (float)global::System.Math.Abs((double)_X);
	}

	internal static float acosf(float _X)
	{
		return (float)global::System.Math.Acos((double)_X);
	}

	internal static float asinf(float _X)
	{
		return (float)global::System.Math.Asin((double)_X);
	}

	internal static float sqrtf(float _X)
	{
		return (float)global::System.Math.Sqrt((double)_X);
	}

	internal static float acos(float _X)
	{
		return (float)global::System.Math.Acos((double)_X);
	}

	internal static float asin(float _X)
	{
		return (float)global::System.Math.Asin((double)_X);
	}

	internal static float fabs(float _X)
	{
		return (float)global::System.Math.Abs((double)_X);
	}

	internal static float sqrt(float _X)
	{
		return (float)global::System.Math.Sqrt((double)_X);
	}

	/// <summary>
	/// ResetPoint2D and InitPoint2D return the point for chaining. ClearPoint2D and SetPoint2D make
	/// the same writes without returning it.
	/// </summary>
	internal static unsafe KC2DPoint* ResetPoint2D(KC2DPoint* e)
	{
		float* p = (float*)e;
		p[0] = 0f;
		p[1] = 0f;
		return e;
	}

	internal static unsafe KC2DPoint* InitPoint2D(KC2DPoint* e, float x, float y)
	{
		float* p = (float*)e;
		p[0] = x;
		p[1] = y;
		return e;
	}

	/// <summary>
	/// AssignPoint2D and CopyPoint2D both copy the two coordinates from r into e, but only the
	/// first returns e.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe KC2DPoint* AssignPoint2D(KC2DPoint* e, KC2DPoint* r)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
		return e;
	}

	/// <summary>
	/// Empty body; nothing is released.
	/// </summary>
	internal static unsafe void DestroyPoint2D(KC2DPoint* e)
	{
	}

	internal static unsafe void SetPoint2D(KC2DPoint* e, float x, float y)
	{
		float* p = (float*)e;
		p[0] = x;
		p[1] = y;
	}

	internal static unsafe void CopyPoint2D(KC2DPoint* e, KC2DPoint* r)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
	}

	/// <summary>
	/// The given axis is dropped: 1 drops X, 2 drops Y and 3 drops Z. Any other value leaves e
	/// unchanged.
	/// </summary>
	internal static unsafe void ProjectPoint2D(KC2DPoint* e, KC3DPoint* r, uint axis)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		switch (axis)
		{
			case 1:
				p[0] = source[1];
				p[1] = source[2];
				break;
			case 2:
				p[0] = source[0];
				p[1] = source[2];
				break;
			case 3:
				p[0] = source[0];
				p[1] = source[1];
				break;
		}
	}

	internal static unsafe void ClearPoint2D(KC2DPoint* e)
	{
		float* p = (float*)e;
		p[0] = 0f;
		p[1] = 0f;
	}

	/// <summary>
	/// Returns early when both pointers refer to the same point, skipping the self-copy.
	/// </summary>
	internal static unsafe KC2DPoint* CopyPoint2DIfDifferent(KC2DPoint* e, KC2DPoint* r)
	{
		if (e == r) { return e; }
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
		return e;
	}

	/// <summary>
	/// Points count as equal when their distance is under 0.001; the 3D version uses the tighter
	/// 0.00001. Example: (0,0) and (0.0005,0.0005) are about 0.000707 apart, so this returns true.
	/// </summary>
	internal static unsafe bool Point2DNearlyEqual(KC2DPoint* e, KC2DPoint* compare)
	{
		float* p = (float*)e;
		float* other = (float*)compare;
		float dx = (float)((double)p[0] - other[0]);
		float dy = (float)((double)p[1] - other[1]);
		double h = dy;
		double w = dx;
		if ((float)Math.Sqrt((double)(float)(w * w + h * h)) < 0.001) { return true; }

		return false;
	}

	/// <summary>
	/// Add and Subtract work in place on e and return it; r is only read.
	/// </summary>
	internal static unsafe KC2DPoint* AddPoint2D(KC2DPoint* e, KC2DPoint* r)
	{
		float* p = (float*)e;
		float* other = (float*)r;
		p[0] = (float)((double)other[0] + p[0]);
		p[1] = (float)((double)other[1] + p[1]);
		return e;
	}

	internal static unsafe KC2DPoint* SubtractPoint2D(KC2DPoint* e, KC2DPoint* r)
	{
		float* p = (float*)e;
		float* other = (float*)r;
		p[0] = (float)((double)p[0] - other[0]);
		p[1] = (float)((double)p[1] - other[1]);
		return e;
	}

	/// <summary>
	/// Same Reset/Init/Set/Clear pattern as the 2D points, over three floats.
	/// </summary>
	internal static unsafe KC3DPoint* ResetPoint3D(KC3DPoint* e)
	{
		float* p = (float*)e;
		p[0] = 0f;
		p[1] = 0f;
		p[2] = 0f;
		return e;
	}

	internal static unsafe KC3DPoint* InitPoint3D(KC3DPoint* e, float x, float y, float z)
	{
		float* p = (float*)e;
		p[0] = x;
		p[1] = y;
		p[2] = z;
		return e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe KC3DPoint* CopyPoint3D(KC3DPoint* e, KC3DPoint* r)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
		p[2] = source[2];
		return e;
	}

	internal static unsafe void DestroyPoint3D(KC3DPoint* e)
	{
	}

	internal static unsafe void SetPoint3D(KC3DPoint* e, float x, float y, float z)
	{
		float* p = (float*)e;
		p[0] = x;
		p[1] = y;
		p[2] = z;
	}

	internal static unsafe void AssignPoint3D(KC3DPoint* e, KC3DPoint* r)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
		p[2] = source[2];
	}

	/// <summary>
	/// The given axis is set to 0: 1 gives (0,x,y), 2 gives (x,0,y) and 3 gives (x,y,0).
	/// Any other value leaves e untouched.
	/// </summary>
	internal static unsafe void ProjectPoint3D(KC3DPoint* e, KC2DPoint* r, uint axis)
	{
		float* p = (float*)e;
		float* source = (float*)r;
		switch (axis)
		{
			case 1:
				p[0] = 0f;
				p[1] = source[0];
				p[2] = source[1];
				break;
			case 2:
				p[0] = source[0];
				p[1] = 0f;
				p[2] = source[1];
				break;
			case 3:
				p[0] = source[0];
				p[1] = source[1];
				p[2] = 0f;
				break;
		}
	}

	internal static unsafe void ClearPoint3D(KC3DPoint* e)
	{
		float* p = (float*)e;
		p[0] = 0f;
		p[1] = 0f;
		p[2] = 0f;
	}

	internal static unsafe KC3DPoint* CopyPoint3DIfDifferent(KC3DPoint* e, KC3DPoint* r)
	{
		if (e == r) { return e; }
		float* p = (float*)e;
		float* source = (float*)r;
		p[0] = source[0];
		p[1] = source[1];
		p[2] = source[2];
		return e;
	}

	internal static unsafe bool Point3DNearlyEqual(KC3DPoint* e, KC3DPoint* compare)
	{
		float* p = (float*)e;
		float* other = (float*)compare;
		float dx = (float)((double)p[0] - other[0]);
		float dy = (float)((double)p[1] - other[1]);
		float dz = (float)((double)p[2] - other[2]);
		double y = dy;
		double x = dx;
		double z = dz;
		if ((float)Math.Sqrt((double)(float)(x * x + y * y + z * z)) < 0.00001) { return true; }

		return false;
	}

	internal static unsafe KC3DPoint* AddPoint3D(KC3DPoint* e, KC3DPoint* r)
	{
		float* p = (float*)e;
		float* other = (float*)r;
		p[0] = (float)((double)other[0] + p[0]);
		p[1] = (float)((double)other[1] + p[1]);
		p[2] = (float)((double)other[2] + p[2]);
		return e;
	}

	internal static unsafe KC3DPoint* SubtractPoint3D(KC3DPoint* e, KC3DPoint* r)
	{
		float* p = (float*)e;
		float* other = (float*)r;
		p[0] = (float)((double)p[0] - other[0]);
		p[1] = (float)((double)p[1] - other[1]);
		p[2] = (float)((double)p[2] - other[2]);
		return e;
	}

	/// <summary>
	/// 2D vectors share the float-pair layout of 2D points, which lets Vector2DNearlyEqual cast
	/// them and reuse the point comparison.
	/// </summary>
	internal static unsafe KC2DVector* ResetVector2D(KC2DVector* e)
	{
		float* v = (float*)e;
		v[0] = 0f;
		v[1] = 0f;
		return e;
	}

	internal static unsafe KC2DVector* SetVector2D(KC2DVector* e, float x, float y)
	{
		float* v = (float*)e;
		v[0] = x;
		v[1] = y;
		return e;
	}

	internal static unsafe KC2DVector* SetVector2DFromPoint(KC2DVector* e, KC2DPoint* r)
	{
		float* v = (float*)e;
		float* source = (float*)r;
		v[0] = source[0];
		v[1] = source[1];
		return e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe KC2DVector* CopyVector2D(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* source = (float*)r;
		v[0] = source[0];
		v[1] = source[1];
		return e;
	}

	internal static unsafe void DestroyVector2D(KC2DVector* e)
	{
	}

	internal static unsafe float GetVector2DLength(KC2DVector* e)
	{
		float* v = (float*)e;
		double y = v[1];
		double x = v[0];

		return (float)Math.Sqrt((double)(float)(x * x + y * y));
	}

	/// <summary>
	/// GetVector2DRadians gives the angle, which is converted to degrees by dividing by FloatPi.
	/// </summary>
	internal static unsafe float GetVector2DAngle(KC2DVector* e)
	{
		float radians = GetVector2DRadians(e);

		return (float)(radians * 180d / FloatPi);
	}

	internal static unsafe void NegateVector2D(KC2DVector* e)
	{
		float* v = (float*)e;
		v[0] = -v[0];
		v[1] = -v[1];
	}

	/// <summary>
	/// A squared length under 0.0000001 leaves the vector unchanged, so a zero vector stays zero
	/// instead of being divided by zero. Example: (3,4) has squared length 25 and inverse length
	/// 0.2, and becomes (0.6,0.8).
	/// </summary>
	internal static unsafe void NormalizeVector2D(KC2DVector* e)
	{
		float* v = (float*)e;
		double y = v[1];
		double x = v[0];
		float L = (float)(x * x + y * y);

		if ((L < 0.0000001)) { return; }
		float invLength = (float)(1d / (float)Math.Sqrt(L));
		v[0] = (float)((double)v[0] * invLength);
		v[1] = (float)((double)invLength * v[1]);
	}

	internal static unsafe void ScaleVector2D(KC2DVector* e, float a)
	{
		float* v = (float*)e;
		v[0] = (float)((double)v[0] * a);
		v[1] = (float)((double)v[1] * a);
	}

	/// <summary>
	/// Writes e scaled by t into r and returns r; e is left unchanged.
	/// </summary>
	internal static unsafe KC2DVector* ScaleVector2DInto(KC2DVector* e, KC2DVector* r, float t)
	{
		float* v = (float*)e;
		float* result = (float*)r;
		result[0] = (float)((double)v[0] * t);
		result[1] = (float)((double)v[1] * t);

		return r;
	}

	internal static unsafe float DotVector2D(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		return (float)((double)other[1] * v[1] + (double)other[0] * v[0]);
	}

	/// <summary>
	/// Absolute difference of the two angles in degrees, taken without wrapping, so the result can
	/// exceed 180.
	/// </summary>
	internal static unsafe float GetVector2DAngleDifference(KC2DVector* e, KC2DVector* r)
	{
		float first = GetVector2DRadians(e);
		float second = GetVector2DRadians(r);

		float firstDegrees = (float)(first * 180d / FloatPi);
		float secondDegrees = (float)(second * 180d / FloatPi);

		return (float)Math.Abs((double)(float)((double)firstDegrees - secondDegrees));
	}

	internal static unsafe KC2DVector* CopyVector2DIfDifferent(KC2DVector* e, KC2DVector* r)
	{
		if (e != r)
		{
			float* v = (float*)e;
			float* source = (float*)r;
			v[0] = source[0];
			v[1] = source[1];
		}
		return e;
	}

	internal static unsafe bool Vector2DNearlyEqual(KC2DVector* e, KC2DVector* r)
	{
		return Point2DNearlyEqual((KC2DPoint*)e, (KC2DPoint*)r);
	}

	internal static unsafe KC2DVector* AddVector2D(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		v[0] = (float)((double)other[0] + v[0]);
		v[1] = (float)((double)other[1] + v[1]);
		return e;
	}

	internal static unsafe KC2DVector* SubtractVector2D(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		v[0] = (float)((double)v[0] - other[0]);
		v[1] = (float)((double)v[1] - other[1]);
		return e;
	}

	/// <summary>
	/// Compares full lengths, each rounded to float, with a strict test, so equal lengths give
	/// false for both Longer and Shorter.
	/// </summary>
	internal static unsafe bool IsVector2DLonger(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		double y = v[1];
		double x = v[0];
		float e_len = (float)Math.Sqrt((double)(float)(x * x + y * y));
		y = other[1];
		x = other[0];
		float p_len = (float)Math.Sqrt((double)(float)(x * x + y * y));

		if (e_len > p_len) return true;
		return false;
	}

	internal static unsafe bool IsVector2DShorter(KC2DVector* e, KC2DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		double y = v[1];
		double x = v[0];
		float e_len = (float)Math.Sqrt((double)(float)(x * x + y * y));
		y = other[1];
		x = other[0];
		float p_len = (float)Math.Sqrt((double)(float)(x * x + y * y));

		if (e_len < p_len) return true;
		return false;
	}

	internal static unsafe KC3DVector* ResetVector3D(KC3DVector* e)
	{
		float* v = (float*)e;
		v[0] = 0f;
		v[1] = 0f;
		v[2] = 0f;
		return e;
	}

	internal static unsafe KC3DVector* SetVector3D(KC3DVector* e, float x, float y, float z)
	{
		float* v = (float*)e;
		v[0] = x;
		v[1] = y;
		v[2] = z;
		return e;
	}

	internal static unsafe KC3DVector* SetVector3DFromPoint(KC3DVector* e, KC3DPoint* r)
	{
		float* v = (float*)e;
		float* source = (float*)r;
		v[0] = source[0];
		v[1] = source[1];
		v[2] = source[2];
		return e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe KC3DVector* CopyVector3D(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* source = (float*)r;
		v[0] = source[0];
		v[1] = source[1];
		v[2] = source[2];
		return e;
	}

	internal static unsafe void DestroyVector3D(KC3DVector* e)
	{
	}

	internal static unsafe float GetVector3DLength(KC3DVector* e)
	{
		float* v = (float*)e;
		double y = v[1];
		double x = v[0];
		double z = v[2];
		return (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));
	}

	/// <summary>
	/// GetVector3DRadians supplies the angle for the given axis, and this method converts it to
	/// degrees.
	/// </summary>
	internal static unsafe float GetVector3DAngle(KC3DVector* e, uint axis)
	{
		float radians = GetVector3DRadians(e, axis);
		return (float)(radians * 180d / FloatPi);
	}

	internal static unsafe void NegateVector3D(KC3DVector* e)
	{
		float* v = (float*)e;
		v[0] = -v[0];
		v[1] = -v[1];
		v[2] = -v[2];
	}

	/// <summary>
	/// Same rule as the 2D version: a squared length under 0.0000001 is left alone. Example:
	/// (0,0,2) becomes (0,0,1).
	/// </summary>
	internal static unsafe void NormalizeVector3D(KC3DVector* e)
	{
		float* v = (float*)e;
		double dy = v[1];
		double dx = v[0];
		double dz = v[2];
		float L = (float)(dx * dx + dy * dy + dz * dz);
		if ((L < 0.0000001)) { return; }
		float invLength = (float)(1d / (float)Math.Sqrt(L));
		v[0] = (float)((double)v[0] * invLength);
		v[1] = (float)((double)invLength * v[1]);
		v[2] = (float)((double)v[2] * invLength);
	}

	internal static unsafe void ScaleVector3D(KC3DVector* e, float a)
	{
		float* v = (float*)e;
		v[0] = (float)((double)v[0] * a);
		v[1] = (float)((double)v[1] * a);
		v[2] = (float)((double)a * v[2]);
	}

	/// <summary>
	/// The scaled copy goes to r, which is returned; e is unchanged.
	/// </summary>
	internal static unsafe KC3DVector* ScaleVector3DInto(KC3DVector* e, KC3DVector* r, float a)
	{
		float* v = (float*)e;
		float* result = (float*)r;
		float x = v[0];
		float y = v[1];
		result[0] = (float)((double)x * a);
		result[1] = (float)((double)y * a);
		result[2] = (float)((double)v[2] * a);
		return r;
	}

	internal static unsafe float DotVector3D(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		return (float)((double)other[1] * v[1] + (double)other[0] * v[0] + (double)other[2] * v[2]);
	}

	/// <summary>
	/// Writes e cross r into the middle argument and returns it. The components are computed into
	/// locals before any store, so result may be the same vector as e or r. Example: (1,0,0) cross
	/// (0,1,0) gives (0,0,1).
	/// </summary>
	internal static unsafe KC3DVector* CrossVector3D(KC3DVector* e, KC3DVector* result, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		float* target = (float*)result;
		float x = (float)((double)other[2] * v[1] - (double)other[1] * v[2]);
		float y = (float)((double)v[2] * other[0] - (double)v[0] * other[2]);
		float z = (float)((double)other[1] * v[0] - (double)other[0] * v[1]);
		target[0] = x;
		target[1] = y;
		target[2] = z;
		return result;
	}

	/// <summary>
	/// Returns the angle in degrees, from the acos of the dot product over the product of the two
	/// lengths. If that product is under 0.00001, for instance when either vector is zero, 0 is
	/// returned instead. Example: (1,0,0) and (0,1,0) give 90.
	/// </summary>
	internal static unsafe float GetVector3DAngleBetween(KC3DVector* v1, KC3DVector* v2)
	{
		float* a = (float*)v1;
		float* b = (float*)v2;
		double ay = a[1];
		double ax = a[0];
		double az = a[2];
		float len_1 = (float)Math.Sqrt((double)(float)(ax * ax + ay * ay + az * az));
		double by = b[1];
		double bx = b[0];
		double bz = b[2];
		float len = (float)((double)(float)Math.Sqrt((double)(float)(bx * bx + by * by + bz * bz)) * len_1);
		if ((len < 0.00001)) { return 0f; }
		float dot = (float)((double)b[1] * a[1] + (double)b[0] * a[0] + (double)a[2] * b[2]);
		float angle = (float)Math.Acos((double)(float)(dot / (double)len));

		// The factor is close to 180/pi and turns the radian angle into degrees.
		angle = (float)(angle * 57.2957763671875);

		while ((angle >= 360f)) angle = angle - 360f;

		return angle;
	}

	internal static unsafe KC3DVector* CopyVector3DIfDifferent(KC3DVector* e, KC3DVector* r)
	{
		if (e != r)
		{
			float* v = (float*)e;
			float* source = (float*)r;
			v[0] = source[0];
			v[1] = source[1];
			v[2] = source[2];
		}
		return e;
	}

	internal static unsafe bool Vector3DNearlyEqual(KC3DVector* e, KC3DVector* r)
	{
		return Point3DNearlyEqual((KC3DPoint*)e, (KC3DPoint*)r);
	}

	internal static unsafe KC3DVector* AddVector3D(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		v[0] = (float)((double)other[0] + v[0]);
		v[1] = (float)((double)other[1] + v[1]);
		v[2] = (float)((double)other[2] + v[2]);
		return e;
	}

	internal static unsafe KC3DVector* SubtractVector3D(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		v[0] = (float)((double)v[0] - other[0]);
		v[1] = (float)((double)v[1] - other[1]);
		v[2] = (float)((double)v[2] - other[2]);
		return e;
	}

	internal static unsafe bool IsVector3DLonger(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		double y = v[1];
		double x = v[0];
		double z = v[2];
		float e_len = (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));
		y = other[1];
		x = other[0];
		z = other[2];
		float p_len = (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));

		if (e_len > p_len) return true;
		return false;
	}

	internal static unsafe bool IsVector3DShorter(KC3DVector* e, KC3DVector* r)
	{
		float* v = (float*)e;
		float* other = (float*)r;
		double y = v[1];
		double x = v[0];
		double z = v[2];
		float e_len = (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));
		y = other[1];
		x = other[0];
		z = other[2];
		float p_len = (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));

		if (e_len < p_len) return true;
		return false;
	}

	/// <summary>
	/// matrix2 must be a different buffer from matrix1. Entries written early, such as matrix2[1],
	/// are read again later as matrix1[1].
	/// </summary>
	internal static unsafe void matrixTranspose(float* matrix2, float* matrix1)
	{
		matrix2[0] = matrix1[0];
		matrix2[1] = matrix1[4];
		matrix2[2] = matrix1[8];
		matrix2[3] = matrix1[12];
		matrix2[4] = matrix1[1];
		matrix2[5] = matrix1[5];
		matrix2[6] = matrix1[9];
		matrix2[7] = matrix1[13];
		matrix2[8] = matrix1[2];
		matrix2[9] = matrix1[6];
		matrix2[10] = matrix1[10];
		matrix2[11] = matrix1[14];
		matrix2[12] = matrix1[3];
		matrix2[13] = matrix1[7];
		matrix2[14] = matrix1[11];
		matrix2[15] = matrix1[15];
	}

	/// <summary>
	/// Treats m as column-major with translation in m[12..14] and transforms the vertex in place as
	/// a point with w = 1. The old components are saved first, so every row uses the original
	/// values. Example: an identity matrix with m[12..14] = (1,2,3) maps (0,0,0) to (1,2,3).
	/// </summary>
	internal static unsafe void MatrixMulVector(float* m, KC3DVector* Vertex)
	{
		float* v = (float*)Vertex;
		float tempX, tempY, tempZ;
		tempX = v[0];
		tempY = v[1];
		tempZ = v[2];
		v[0] = (float)((double)m[1 * 4 + 0] * tempY + (double)m[0 * 4 + 0] * tempX + (double)m[2 * 4 + 0] * tempZ + m[3 * 4 + 0]);
		v[1] = (float)((double)m[1 * 4 + 1] * tempY + (double)m[0 * 4 + 1] * tempX + (double)m[2 * 4 + 1] * tempZ + m[3 * 4 + 1]);
		v[2] = (float)((double)m[1 * 4 + 2] * tempY + (double)m[0 * 4 + 2] * tempX + (double)m[2 * 4 + 2] * tempZ + m[3 * 4 + 2]);
	}

	/// <summary>
	/// Reads q as x, y, z in q[0..2] and w in q[3], and fills a 16-float matrix with no translation
	/// (m[12..14] zero, m[15] one). Example: (0,0,0,1) gives the identity.
	/// </summary>
	internal static unsafe void QuatToMatrix(float* q, float* m)
	{
		// Set matrix
		m[0] = (float)(1d - ((double)q[1] * q[1] + (double)q[2] * q[2]) * 2d);
		m[1] = (float)(((double)q[1] * q[0] - (double)q[3] * q[2]) * 2d);
		m[2] = (float)(((double)q[1] * q[3] + (double)q[0] * q[2]) * 2d);
		m[3] = 0f;
		m[4] = (float)(((double)q[1] * q[0] + (double)q[3] * q[2]) * 2d);
		m[5] = (float)(1d - ((double)q[0] * q[0] + (double)q[2] * q[2]) * 2d);
		m[6] = (float)(((double)q[1] * q[2] - (double)q[0] * q[3]) * 2d);
		m[7] = 0f;
		m[8] = (float)(((double)q[0] * q[2] - (double)q[1] * q[3]) * 2d);
		m[9] = (float)(((double)q[1] * q[2] + (double)q[0] * q[3]) * 2d);
		m[10] = (float)(1d - ((double)q[0] * q[0] + (double)q[1] * q[1]) * 2d);
		m[11] = 0f;
		m[12] = 0f;
		m[13] = 0f;
		m[14] = 0f;
		m[15] = 1f;
	}

	/// <summary>
	/// Maps a window pixel to a unit vector on a hemisphere facing +Z. x and y are scaled to -1..1
	/// across the window, with y flipped so that up is positive. The distance from the centre,
	/// capped at 1, sets z = cos(distance · pi/2), and the vector is then normalized. Example: the
	/// centre pixel (100,50) of a 200 by 100 window gives (0,0,1), and (200,50) gives about
	/// (1,0,0). Points outside the unit circle land on the rim.
	/// </summary>
	internal static unsafe void MapToHemisphere(int Sx, int Sy, int w, int h, float* v)
	{
		float width = w;
		float x = (float)(((float)Sx * 2d - width) / width);
		v[0] = x;
		float height = h;
		float y = (float)((height - (float)Sy * 2d) / height);
		v[1] = y;
		double L = (double)x * x + (double)y * y;
		float length = (float)Math.Sqrt((double)(float)L);
		float t = length < 1f ? length : 1f;
		float z = (float)Math.Cos(t * 1.570796325);
		double zd = z;
		float x1 = (float)(1d / (float)Math.Sqrt((double)(float)(zd * zd + L)));
		v[0] = (float)((double)x * x1);
		v[1] = (float)((double)y * x1);
		v[2] = (float)((double)z * x1);
	}

	/// <summary>
	/// Stores the size MapToHemisphere uses. It must match the current window size, or mouse
	/// positions map to the wrong points on the hemisphere.
	/// </summary>
	internal static unsafe void SetTrackBallSize(GARTETROTrackBall* e, int width, int height)
	{
		*(int*)((byte*)e + TrackBallHeight) = height;
		*(int*)((byte*)e + TrackBallWidth) = width;
	}

	/// <summary>
	/// Writes the hemisphere vector for the press point into the first three floats of the
	/// trackball and sets the dragging flag.
	/// </summary>
	internal static unsafe void StartTrackBallDrag(GARTETROTrackBall* e, int mx, int my, int button)
	{
		MapToHemisphere(mx, my, *(int*)((byte*)e + TrackBallWidth), *(int*)((byte*)e + TrackBallHeight), (float*)e);
		*((byte*)e + TrackBallDragging) = 1;
	}

	/// <summary>
	/// Zeroing the angle makes later GetTrackBallMatrix calls multiply by an identity rotation, so
	/// the stored rotation stops changing.
	/// </summary>
	internal static unsafe void StopTrackBallDrag(GARTETROTrackBall* e, int mx, int my, int button)
	{
		*((byte*)e + TrackBallDragging) = 0;
		*(float*)((byte*)e + TrackBallAngle) = 0f;
	}

	/// <summary>
	/// Uses the GL modelview stack as a calculator. It pushes, loads identity, rotates by the
	/// current angle about the stored axis, and multiplies by the stored rotation. It then reads
	/// the product back into that same storage and pops. Each call therefore prepends one more
	/// rotation by the current angle. The modelview stack must be current when this is called,
	/// which ApplyViewTransform ensures.
	/// </summary>
	internal static unsafe float* GetTrackBallMatrix(GARTETROTrackBall* e)
	{
		float* axis = (float*)((byte*)e + TrackBallAxis);
		glPushMatrix();
		glLoadIdentity();
		glRotatef(*(float*)((byte*)e + TrackBallAngle), axis[0], axis[1], axis[2]);
		float* LastRot = (float*)((byte*)e + TrackBallMatrix);
		glMultMatrixf(LastRot);
		glGetFloatv(GL_MODELVIEW_MATRIX, LastRot);
		glPopMatrix();
		return LastRot;
	}
}

#pragma warning restore 1591
