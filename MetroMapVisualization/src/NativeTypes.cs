/*
 * Declares float vectors and matrices laid out in field order to match native memory. Also
 * declares opaque blocks that have only a fixed size and no fields, so a native object's bytes are
 * reached by offset.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[StructLayout(LayoutKind.Sequential)] internal struct vector2 { public float x, y; }
[StructLayout(LayoutKind.Sequential)] internal struct vector3 { public float x, y, z; }
[StructLayout(LayoutKind.Sequential)] internal struct vector4 { public float x, y, z, w; }
/// <summary>
/// Sequential layout puts the fields in memory in the order declared, so _01 directly follows _00
/// and the struct is 36 bytes (matrix44 is 64).
/// </summary>
[StructLayout(LayoutKind.Sequential)] internal struct matrix33 { public float _00, _01, _02, _10, _11, _12, _20, _21, _22; }
[StructLayout(LayoutKind.Sequential)]
internal struct matrix44 { public float _00, _01, _02, _03, _10, _11, _12, _13, _20, _21, _22, _23, _30, _31, _32, _33; }

/// <summary>
/// Native blocks reached only through the byte offsets named in Module1 (32-bit layouts).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct LeastSquaresSparseSolver { }
/// <summary>
/// An empty struct with an explicit Size still takes that many bytes, so sizeof and pointer steps
/// over Node or Edge move by 364 or 576 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 364)] internal struct Node { }
[StructLayout(LayoutKind.Sequential, Size = 576)] internal struct Edge { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct dijkstra { }
[StructLayout(LayoutKind.Sequential, Size = 152)] internal struct SysManager { }
