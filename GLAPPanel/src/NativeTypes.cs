using System.Runtime.InteropServices;

/// <summary>
/// Opaque Win32 handles: only pointers to them are passed around, never their contents.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HGLRC__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HFONT__ { }

/// <summary>
/// The Win32 pixel format request (40 bytes); the host reads it field by field.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tagPIXELFORMATDESCRIPTOR
{
	public ushort nSize, nVersion;
	public uint dwFlags;
	public byte iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift;
	public byte cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits;
	public byte cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
	public uint dwLayerMask, dwVisibleMask, dwDamageMask;
}

/// <summary>
/// Metrics of one outline glyph (24 bytes): black box, origin and advance, in font units of 1.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _GLYPHMETRICSFLOAT
{
	public float gmfBlackBoxX, gmfBlackBoxY, gmfptGlyphOriginX, gmfptGlyphOriginY, gmfCellIncX, gmfCellIncY;
}

[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct KC2DPoint { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct KC3DPoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct KC2DVector { }

/// <summary>
/// Native blocks reached only through the byte offsets named in Module1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 108)] internal struct GARTETROTrackBall { }
[StructLayout(LayoutKind.Sequential, Size = 160)] internal struct KCCamera { }

[StructLayout(LayoutKind.Explicit, Size = 440)]
internal struct HKViewport
{
	[FieldOffset(144)] public KCCamera camera;
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct NativeString { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct NativeBlockA { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct NativeBlockB { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct runtime_error { }
}
