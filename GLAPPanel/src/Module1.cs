/*
 * Declares the unmanaged functions that the geometry, rendering and window code calls through
 * P/Invoke. They fall into three groups: C++ runtime helpers for native strings, buffers,
 * exceptions and memory, whose library is given as "*"; OpenGL, GLU and WGL calls from
 * OpenGL32.dll and GLU32.dll; and Win32 window, GDI and kernel functions. Every declaration sets
 * SetLastError, so Marshal.GetLastWin32Error can read the error code after a call. Each also
 * carries SuppressUnmanagedCodeSecurity, which skips the code-access-security stack walk on every
 * call.
 */
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

internal partial class Module1
{
	/// <summary>
	/// ThisCall passes the first pointer as the C++ this pointer, so target is the object being
	/// written and the other argument is the source.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* CopyString(std.NativeString* target, std.NativeString* source);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseString(std.NativeString* target);

	/// <summary>
	/// MarshalString uses this to set a native string from an ANSI buffer, and frees that buffer
	/// right after this call returns.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* AssignCString(std.NativeString* target, sbyte* text);

	/// <summary>
	/// The exception message readers use this to get the character pointer of a native string.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* GetCString(std.NativeString* source);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBlockA* CopyBuffer(std.NativeBlockA* target, std.NativeBlockA* source);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBlockB* AssignIterator(std.NativeBlockB* target, std.NativeBlockB* source);

	/// <summary>
	/// Cdecl means the caller pops the arguments. delete and FreeMemory each take a single pointer
	/// to release.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* pointer);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FreeMemory(void* pointer);

	/// <summary>
	/// The copy and destroy functions for native exceptions follow the same ThisCall convention,
	/// with the target first.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* CopyException(std.exception* target, std.exception* source);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyException(std.exception* target);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* InitString(std.NativeString* target);

	/// <summary>
	/// Imports without a CallingConvention use the platform default, Winapi, which is stdcall on
	/// x86 Windows and matches the OpenGL32 exports.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLoadIdentity();

	/// <summary>
	/// The @ prefix lets the C# keyword new be used as the entry-point name; size is in bytes.
	/// </summary>
	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint size);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wglDeleteContext(HGLRC__* context);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glHint(uint target, uint mode);

	/// <summary>
	/// Builds count bitmap display lists for the glyphs starting at first, numbered from listBase,
	/// using the font selected into the device context.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wglUseFontBitmapsA(HDC__* deviceContext, uint first, uint count, uint listBase);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColor3f(float red, float green, float blue);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glEnable(uint capability);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColor4ub(byte red, byte green, byte blue, byte alpha);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glLightfv(uint light, uint parameter, float* values);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glTranslatef(float x, float y, float z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLineWidth(float width);

	/// <summary>
	/// Returns the first of range consecutive display-list names, or 0 if they cannot be allocated.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint glGenLists(int range);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMatrixMode(uint mode);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLightModeli(uint parameter, int value);

	/// <summary>
	/// CreateFontA, ChoosePixelFormat, SetPixelFormat and SwapBuffers are looked up in "*" rather
	/// than in Gdi32.dll, and they keep the default Winapi convention.
	/// </summary>
	[DllImport("*", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HFONT__* CreateFontA(int height, int width, int escapement, int orientation, int weight, uint italic, uint underline, uint strikeOut, uint charSet, uint outputPrecision, uint clipPrecision, uint quality, uint pitchAndFamily, sbyte* faceName);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glVertex3f(float x, float y, float z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glScalef(float x, float y, float z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMateriali(uint face, uint parameter, int value);

	/// <summary>
	/// glPushAttrib saves the state groups named in the mask and glPopAttrib restores them.
	/// BeginOrthoView and EndOrthoView use them as a pair.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPushAttrib(uint mask);

	/// <summary>
	/// glPushMatrix and glPopMatrix act on whichever stack glMatrixMode last selected.
	/// BeginOrthoView and EndOrthoView switch modes between calls so that each push is matched by a
	/// pop on the same stack.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPushMatrix();

	[DllImport("Gdi32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int DeleteObject(void* gdiObject);

	[DllImport("Gdi32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* SelectObject(HDC__* deviceContext, void* gdiObject);

	[DllImport("user32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HDC__* GetDC(HWND__* window);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPopMatrix();

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wglMakeCurrent(HDC__* deviceContext, HGLRC__* context);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glListBase(uint listBase);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HDC__* wglGetCurrentDC();

	/// <summary>
	/// The A suffix selects the ANSI variant, so text and caption are 8-bit strings.
	/// </summary>
	[DllImport("User32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MessageBoxA(HWND__* owner, sbyte* text, sbyte* caption, uint type);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glShadeModel(uint mode);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBegin(uint mode);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDisable(uint capability);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPopAttrib();

	[DllImport("user32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ReleaseDC(HWND__* window, HDC__* deviceContext);

	/// <summary>
	/// Takes the model and projection matrices as 16 doubles each and the viewport as 4 ints, and
	/// returns nonzero on success.
	/// </summary>
	[DllImport("GLU32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int gluProject(double objectX, double objectY, double objectZ, double* modelMatrix, double* projectionMatrix, int* viewport, double* windowX, double* windowY, double* windowZ);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glEnd();

	/// <summary>
	/// Builds count outline display lists from the font selected into the device context, numbered
	/// from listBase. deviation and extrusion shape the generated geometry.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wglUseFontOutlinesA(HDC__* deviceContext, uint first, uint count, uint listBase, float deviation, float extrusion, int format, _GLYPHMETRICSFLOAT* metrics);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glCallLists(int count, uint type, void* lists);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColor3ub(byte red, byte green, byte blue);

	[DllImport("*", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ChoosePixelFormat(HDC__* deviceContext, tagPIXELFORMATDESCRIPTOR* descriptor);

	[DllImport("*", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* AllocateRaw(uint size);

	[DllImport("*", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetPixelFormat(HDC__* deviceContext, int format, tagPIXELFORMATDESCRIPTOR* descriptor);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HGLRC__* wglGetCurrentContext();

	/// <summary>
	/// glGetDoublev and glGetFloatv write as many values as the query returns. For
	/// GL_MODELVIEW_MATRIX that is 16, which is why the viewport reserves 16 doubles and the
	/// trackball 16 floats.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glGetDoublev(uint parameter, double* values);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClearColor(float red, float green, float blue, float alpha);

	[DllImport("*", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SwapBuffers(HDC__* deviceContext);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClear(uint mask);

	/// <summary>
	/// Returns a GL boolean as a byte, nonzero when the name is a display list.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern byte glIsList(uint list);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glVertex2f(float x, float y);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glRasterPos2i(int x, int y);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDeleteLists(uint list, int range);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HGLRC__* wglCreateContext(HDC__* deviceContext);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glMaterialfv(uint face, uint parameter, float* values);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glGetIntegerv(uint parameter, int* values);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glViewport(int x, int y, int width, int height);

	/// <summary>
	/// Multiplies the current matrix by 16 column-major floats. LoadCameraMatrix and
	/// GetTrackBallMatrix pass camera and trackball storage to it directly.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glMultMatrixf(float* matrix);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBlendFunc(uint sourceFactor, uint destinationFactor);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glLoadMatrixf(float* matrix);

	/// <summary>
	/// fieldOfViewY is in degrees. SetPerspective passes the values it stores in the camera.
	/// </summary>
	[DllImport("GLU32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluPerspective(double fieldOfViewY, double aspect, double zNear, double zFar);

	/// <summary>
	/// BeginOrthoView calls this with the camera's width and height as right and top.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);

	/// <summary>
	/// angle is in degrees about the axis x, y, z. GetTrackBallMatrix passes its stored angle and
	/// axis.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glRotatef(float angle, float x, float y, float z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glGetFloatv(uint parameter, float* values);

	/// <summary>
	/// Blocks the calling thread for the given number of milliseconds.
	/// </summary>
	[DllImport("Kernel32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint milliseconds);
}

#pragma warning restore 1591
