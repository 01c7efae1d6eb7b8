// Stand-in for the parts of the C++ standard library the map program's native core used, with
// their 32-bit layouts. A vector is 16 bytes: first, last and end pointers at +4, +8 and +12,
// kept as 4-byte ints. A string (std.NativeString) is 28 bytes: its text at +4, held inline
// while shorter than 16 bytes and otherwise through a pointer there, the size at +20 and the
// capacity at +24.
// All their memory comes from the low heap (LowHeap.cs).
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct IntVector { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeVectorA { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeVectorB { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct EdgeVectorB { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct LinkVector { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct StationVector { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct NativeString { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Iterator_base { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct runtime_error { }
}

internal unsafe partial class Module1
{
	private const int VectorFirst = 4, VectorLast = 8, VectorEnd = 12;
	private const int StringText = 4, StringSize = 20, StringCapacity = 24, StringInline = 15;

	// ---- std::string ----

	internal static std.NativeString* InitString(std.NativeString* s)
	{
		*(int*)((byte*)s + StringSize) = 0;
		*(int*)((byte*)s + StringCapacity) = StringInline;
		*((byte*)s + StringText) = 0;
		return s;
	}

	internal static void ReleaseString(std.NativeString* s)
	{
		if (*(int*)((byte*)s + StringCapacity) > StringInline) free((uint)*(int*)((byte*)s + StringText));
		InitString(s);
	}

	// c_str()
	internal static sbyte* GetCString(std.NativeString* s)
	{
		byte* text = (byte*)s + StringText;
		return *(int*)((byte*)s + StringCapacity) > StringInline ? (sbyte*)*(int*)text : (sbyte*)text;
	}

	// assign(const char*)
	internal static std.NativeString* AssignCString(std.NativeString* s, sbyte* text)
	{
		int length = 0;
		while (text[length] != 0) length++;
		if (length > *(int*)((byte*)s + StringCapacity))
		{
			ReleaseString(s);
			*(int*)((byte*)s + StringText) = (int)malloc((uint)length + 1);
			*(int*)((byte*)s + StringCapacity) = length;
		}
		sbyte* target = GetCString(s);
		for (int i = 0; i <= length; i++) target[i] = text[i];
		*(int*)((byte*)s + StringSize) = length;
		return s;
	}

	// ---- std::vector<int> ----

	// size()
	internal static uint IntVectorSize(std.IntVector* v)
	{
		int first = *(int*)((byte*)v + VectorFirst);
		return first == 0 ? 0u : (uint)(*(int*)((byte*)v + VectorLast) - first) >> 2;
	}

	// clear()
	internal static void ClearIntVector(std.IntVector* v)
	{
		*(int*)((byte*)v + VectorLast) = *(int*)((byte*)v + VectorFirst);
	}

	// _Buy(capacity): fresh storage for capacity elements, none used yet
	internal static bool AllocateIntVector(std.IntVector* v, uint capacity)
	{
		int block = capacity == 0 ? 0 : (int)@new(capacity * 4);
		*(int*)((byte*)v + VectorFirst) = block;
		*(int*)((byte*)v + VectorLast) = block;
		*(int*)((byte*)v + VectorEnd) = block + (int)capacity * 4;
		return block != 0;
	}

	// copy(first, last, dest): returns the end of what was written
	internal static int* CopyInts(uint first, int last, uint dest)
	{
		int* target = (int*)dest;
		for (int* source = (int*)first; source < (int*)last; source++, target++) *target = *source;
		return target;
	}

	internal static int* CopyInts(uint first, int* last, uint dest) { return CopyInts(first, (int)last, dest); }

	// _Ucopy(first, last, dest): copy into unused storage, returns its new end
	internal static int* CopyIntsToUnused(std.IntVector* v, int first, int last, int dest) { return CopyInts((uint)first, last, (uint)dest); }

	internal static int* CopyIntsToUnused(std.IntVector* v, int* first, int last, int dest) { return CopyInts((uint)first, last, (uint)dest); }

	// resize(size, value)
	internal static void ResizeIntVector(std.IntVector* v, uint size, int value)
	{
		uint count = IntVectorSize(v);
		int first = *(int*)((byte*)v + VectorFirst);
		uint capacity = first == 0 ? 0u : (uint)(*(int*)((byte*)v + VectorEnd) - first) >> 2;
		if (size > capacity)
		{
			AllocateIntVector(v, System.Math.Max(size, capacity * 2));
			*(int*)((byte*)v + VectorLast) = (int)CopyInts((uint)first, first + (int)count * 4, (uint)*(int*)((byte*)v + VectorFirst));
			if (first != 0) delete((uint)first);
		}
		int* data = (int*)*(int*)((byte*)v + VectorFirst);
		for (uint i = count; i < size; i++) data[i] = value;
		*(int*)((byte*)v + VectorLast) = (int)(data + size);
	}

	// operator= of the other vectors of 4-byte elements
	internal static std.NodeVectorA* AssignVector(std.NodeVectorA* v, std.NodeVectorA* right) { AssignIntVector((std.IntVector*)v, (std.IntVector*)right); return v; }
	internal static std.NodeVectorB* AssignVector(std.NodeVectorB* v, std.NodeVectorB* right) { AssignIntVector((std.IntVector*)v, (std.IntVector*)right); return v; }
	internal static std.EdgeVectorB* AssignVector(std.EdgeVectorB* v, std.EdgeVectorB* right) { AssignIntVector((std.IntVector*)v, (std.IntVector*)right); return v; }

	// ---- std::vector<Node>, std::vector<Edge> ----

	/// <summary>
	/// Appends one zeroed element of size bytes and returns it for the element's copy to fill.
	/// Growing moves the elements bytewise: what they point to stays where it is.
	/// </summary>
	internal static byte* AppendElement(void* v, uint size)
	{
		byte* fields = (byte*)v;
		uint first = (uint)*(int*)(fields + VectorFirst);
		uint used = first == 0 ? 0u : (uint)*(int*)(fields + VectorLast) - first;
		uint capacity = first == 0 ? 0u : (uint)*(int*)(fields + VectorEnd) - first;
		if (used + size > capacity)
		{
			capacity = System.Math.Max(capacity * 2, size * 4);
			byte* block = (byte*)@new(capacity);
			for (uint i = 0; i < used; i++) block[i] = ((byte*)first)[i];
			if (first != 0) delete(first);
			first = (uint)block;
			*(int*)(fields + VectorFirst) = (int)first;
			*(int*)(fields + VectorEnd) = (int)(first + capacity);
		}
		byte* element = (byte*)(first + used);
		for (uint i = 0; i < size; i++) element[i] = 0;
		*(int*)(fields + VectorLast) = (int)(first + used + size);
		return element;
	}

	/// <summary>
	/// Frees a vector's storage once its elements are destroyed; it is empty afterwards.
	/// </summary>
	internal static void FreeElements(void* v)
	{
		uint first = (uint)*(int*)((byte*)v + VectorFirst);
		if (first != 0) delete(first);
		*(int*)((byte*)v + VectorFirst) = 0;
		*(int*)((byte*)v + VectorLast) = 0;
		*(int*)((byte*)v + VectorEnd) = 0;
	}
}
