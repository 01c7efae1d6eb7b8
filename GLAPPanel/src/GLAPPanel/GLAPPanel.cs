using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Timers;

namespace GLAPPanel
{
	// ============= ENUMERATION CLASSES ====================

	public enum COLORBITS
	{
		/// <summary>
		/// Values are ordered from 16 bits up, so a larger value means more colour bits.
		/// </summary>
		COLOR_BIT_32 = 2,
		COLOR_BIT_24 = 1,
		COLOR_BIT_16 = 0
	}

	public enum DEPTHBITS
	{
		DEPTH_BIT_32 = 1,
		DEPTH_BIT_16 = 0
	}

	public enum BOOLTYPE
	{
		True = 1,
		False = 0
	}

	public enum FONTBOLD
	{
		BLACK = 3,
		BOLD = 2,
		NORMAL = 1,
		DONTCARE = 0
	}

	public enum FONTCHARSET
	{
		SYMBOL_SET = 5,
		DEFAULT_SET = 4,
		RUSSIAN_SET = 3,
		GREEK_SET = 2,
		CHINESEBIG5_SET = 1,
		ANSI_SET = 0,
	}

	// font pitch
	public enum FONTPITCH
	{
		FIXED	= 1,
		VARIABLE = 2,
		DEFAULT =0
	}

	public enum OUTLINEFONTDRAWMODE
	{
		FONT_POLYGONS = 1,
		FONT_LINES = 0
	}

	public enum mcFont2DTypeProperty
	{
		Font,
		Color,
		Bold,
		Charset,
		Pitch
	}

	public enum DRAWAXISPOS
	{
		Both = 2,
		Corner = 1,
		Center = 0
	}

	public enum KEYMODIFIERS
	{
		Shift = 3,
		Ctrl = 2,
		Alt = 1,
		None = 0
	}

	// ============= EVENT HANDLERS ==============================
	// Property delegate
	public delegate void Font2DTypePropertyEventHandler(object sender, Font2DTypePropertyEventArgs e);
}

/// <summary>
/// Fixed 12-byte layout with no fields, so native code sees room for three 4-byte components;
/// pointers to it must address that much memory.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] 
internal unsafe struct KC3DVector
{
	/// <summary>
	/// Copies source into target; both pointers must point to valid vectors.
	/// </summary>
	public static unsafe void CopyVector(KC3DVector* target, KC3DVector* source) {
		Module1.CopyVector3D(target, source);
	}
 
	/// <summary>
	/// Destroys the vector, which holds nothing to release; the pointer must not be used after this call.
	/// </summary>
	public static unsafe void DestroyVector(KC3DVector* vector) {
		Module1.DestroyVector3D(vector);
	}
}
