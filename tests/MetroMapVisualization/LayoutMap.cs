using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MetroMapVisualization;

/// <summary>
/// Opens maps as button2_Click does after its dialog, and reaches Form1's private members.
/// </summary>
internal static unsafe class LayoutMap
{
	private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Writes the records, separated by ';', to a temp file and opens it.
	/// </summary>
	public static void Open(SysManager* gc, string records)
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		File.WriteAllText(file, records.Replace(';', '\n'));
		std.NativeString path;
		Module1.InitString(&path);
		fixed (byte* text = Encoding.Default.GetBytes(file + "\0")) Module1.AssignCString(&path, (sbyte*)text);
		Module1.LoadMap(gc, &path);
		Module1.ReleaseString(&path);
		File.Delete(file);
	}

	/// <summary>
	/// Station i's (x, y) at a Node offset: +276 shown, +284 target, +292 label.
	/// </summary>
	public static float* At(SysManager* gc, int i, int offset) { return (float*)((byte*)Module1.GetStation(gc, i) + offset); }

	/// <summary>
	/// Link k's direction in degrees (y down) between its stations' positions at offset.
	/// </summary>
	public static double Angle(SysManager* gc, int k, int offset)
	{
		byte* link = (byte*)Module1.GetLink(gc, k);
		float* a = At(gc, *(int*)(link + 524), offset), b = At(gc, *(int*)(link + 528), offset);
		return Math.Atan2(b[1] - a[1], b[0] - a[0]) * 180d / Math.PI;
	}

	public static void WithForm(Action<Form1> body)
	{
		Ui.Run(() =>
		{
			using (Form1 form = new Form1())
			{
				form.Show();
				Ui.Pump();
				body(form);
			}
		});
	}

	public static T Get<T>(Form1 form, string name) { return (T)typeof(Form1).GetField(name, Private).GetValue(form); }

	/// <summary>
	/// Calls a private handler as its event would.
	/// </summary>
	public static void Raise(Form1 form, string handler) { typeof(Form1).GetMethod(handler, Private).Invoke(form, new object[] { form, EventArgs.Empty }); }

	/// <summary>
	/// Ticks timer1 until its handler stops it (at most 500 times).
	/// </summary>
	public static void RunTimer(Form1 form)
	{
		Timer timer = Get<Timer>(form, "timer1");
		for (int tick = 0; timer.Enabled && tick < 500; tick++) Raise(form, "timer1_Tick");
	}
}
