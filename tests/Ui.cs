using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs test bodies on one long-lived STA thread, as a Windows Forms program's UI thread, and
/// reads back what GL drew.
/// </summary>
internal static class Ui
{
	private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

	static Ui()
	{
		Thread thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
	}

	public static void Run(Action action)
	{
		ExceptionDispatchInfo error = null;
		using (ManualResetEventSlim done = new ManualResetEventSlim())
		{
			Work.Add(() =>
			{
				try { action(); }
				catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
				finally { done.Set(); }
			});
			done.Wait();
		}
		error?.Throw();
	}

	/// <summary>
	/// Lets the form process its pending messages (paints, resizes) for a while.
	/// </summary>
	public static void Pump(int milliseconds = 300)
	{
		DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
		while (DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Acts as the user on the X display with xdotool (e.g. "key Escape"), then lets the form take it in.
	/// </summary>
	public static void User(string xdotool)
	{
		using (Process user = Process.Start("xdotool", xdotool)) user.WaitForExit();
		Pump();
	}

	[DllImport("libGL.so.1")]
	private static extern unsafe void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte* pixels);

	/// <summary>
	/// The RGB colour GL drew at (x, y), counted from the bottom-left, in the current context.
	/// </summary>
	public static unsafe int[] Pixel(int x, int y)
	{
		byte* rgb = stackalloc byte[4];
		glReadPixels(x, y, 1, 1, 0x1907, 0x1401, rgb); // GL_RGB, GL_UNSIGNED_BYTE
		return new int[] { rgb[0], rgb[1], rgb[2] };
	}

	/// <summary>
	/// How many pixels of the width×height block at (x, y), counted from the bottom-left, have an
	/// RGB colour that match accepts, in the current context.
	/// </summary>
	public static unsafe int Count(int x, int y, int width, int height, Func<int, int, int, bool> match)
	{
		byte[] rgba = new byte[width * height * 4];
		fixed (byte* p = rgba) glReadPixels(x, y, width, height, 0x1908, 0x1401, p); // GL_RGBA, GL_UNSIGNED_BYTE
		int count = 0;
		for (int i = 0; i < rgba.Length; i += 4)
			if (match(rgba[i], rgba[i + 1], rgba[i + 2])) count++;
		return count;
	}
}
