// Stand-in for the C runtime heap the map program's native core used (malloc, free, operator new
// and delete). Its data keeps pointers in 4-byte int fields, as a 32-bit
// process did, so every block is served from memory mapped below 2 GB (libc mmap with
// MAP_FIXED_NOREPLACE at low addresses, moving past ranges already taken). Blocks carry an
// 8-byte header with their power-of-two size class; freed blocks are kept for reuse by class.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	[DllImport("libc", EntryPoint = "mmap", SetLastError = true)]
	private static extern void* LowHeapMap(void* address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

	[DllImport("libc", EntryPoint = "munmap", SetLastError = true)]
	private static extern int LowHeapUnmap(void* address, UIntPtr length);

	private const long LowHeapLimit = 1L << 31;
	private const long LowHeapRegion = 64L << 20;
	private const int ProtReadWrite = 3, MapPrivateAnonymousFixedNoReplace = 0x02 | 0x20 | 0x100000;
	private static readonly object LowHeapLock = new object();
	private static readonly IntPtr[] LowHeapFree = new IntPtr[32];
	private static long LowHeapProbe = 0x10000000, LowHeapNext, LowHeapEnd;

	internal static void* malloc(uint size)
	{
		int sizeClass = 4;
		while ((1L << sizeClass) < (long)size + 8) sizeClass++;
		lock (LowHeapLock)
		{
			byte* block = (byte*)LowHeapFree[sizeClass];
			if (block != null)
			{
				LowHeapFree[sizeClass] = *(IntPtr*)(block + 8);
			}
			else
			{
				long bytes = 1L << sizeClass;
				if (LowHeapEnd - LowHeapNext < bytes) LowHeapGrow(Math.Max(bytes, LowHeapRegion));
				block = (byte*)LowHeapNext;
				LowHeapNext += bytes;
			}
			*(int*)block = sizeClass;
			return block + 8;
		}
	}

	private static void LowHeapGrow(long bytes)
	{
		for (; LowHeapProbe + bytes <= LowHeapLimit; LowHeapProbe += bytes)
		{
			void* region = LowHeapMap((void*)LowHeapProbe, (UIntPtr)bytes, ProtReadWrite, MapPrivateAnonymousFixedNoReplace, -1, IntPtr.Zero);
			if (region == (void*)LowHeapProbe)
			{
				LowHeapNext = LowHeapProbe;
				LowHeapEnd = LowHeapProbe + bytes;
				LowHeapProbe += bytes;
				return;
			}
			// A kernel without MAP_FIXED_NOREPLACE takes the address as a hint only.
			if (region != (void*)-1) LowHeapUnmap(region, (UIntPtr)bytes);
		}
		throw new OutOfMemoryException("no address space left below 2 GB");
	}

	internal static void free(uint pointer)
	{
		if (pointer == 0) return;
		byte* block = (byte*)pointer - 8;
		lock (LowHeapLock)
		{
			*(IntPtr*)(block + 8) = LowHeapFree[*(int*)block];
			LowHeapFree[*(int*)block] = (IntPtr)block;
		}
	}

	internal static void* @new(uint size) { return malloc(size); }

	internal static void delete(uint pointer) { free(pointer); }
}
