/*
 * Binds the fixed-function OpenGL and GLU calls this class draws with, plus two C runtime
 * character tests, as static externs; every GL call needs the panel's context current on the
 * calling thread.
 */
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

internal partial class Module1
{
	/// <summary>
	/// Maps device coordinates onto a pixel rectangle whose origin is the window's bottom-left
	/// corner.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glViewport(int x, int y, int width, int height);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMatrixMode(uint mode);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLoadIdentity();

	/// <summary>
	/// Multiplies the current matrix rather than replacing it, so glLoadIdentity must come first or
	/// projections stack up.
	/// </summary>
	[DllImport("GLU32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluOrtho2D(double left, double right, double bottom, double top);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPolygonMode(uint face, uint mode);

	/// <summary>
	/// Mode 1 draws each vertex pair as a line; glLineWidth is not allowed between glBegin and
	/// glEnd, so it is set before.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBegin(uint mode);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glEnd();

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glVertex2f(float x, float y);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClear(uint mask);

	/// <summary>
	/// Paired with glPopMatrix around each station's translation, so one station's offset never
	/// reaches the next.
	/// </summary>
	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPushMatrix();

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPopMatrix();

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glTranslatef(float x, float y, float z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glScaled(double x, double y, double z);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLineWidth(float width);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColor3f(float red, float green, float blue);

	[DllImport("OpenGL32.dll", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDisable(uint capability);

	/// <summary>
	/// Cdecl matches the C runtime; c must be EOF or an unsigned char value, so widen a negative
	/// sbyte through byte.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int islower(int c);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int isupper(int c);
}

#pragma warning restore 1591
