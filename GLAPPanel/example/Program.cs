using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GLAPPanel;

namespace GLAPPanelExample
{
	/// <summary>
	/// A Form with one GL panel: grid, axis, the preset views on the keys U R L T B F V, and one
	/// line of 2D text and one of 3D text drawn in its Paint.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static unsafe void Main()
		{
			Application.EnableVisualStyles();
			Form form = new Form { Text = "GLAPPanel Example", ClientSize = new Size(640, 480) };
			HKGLAPPanelControl panel = new HKGLAPPanelControl
			{
				Dock = DockStyle.Fill,
				BackColor = Color.White,
				Draw_Grid = BOOLTYPE.True,
				Draw_Axis = BOOLTYPE.True,
				Viewport_Change = BOOLTYPE.True,
				Font3D_Enable = BOOLTYPE.True
			};
			byte[] title = Encoding.ASCII.GetBytes("GLAPPanel: keys U R L T B F V\0");
			byte[] label = Encoding.ASCII.GetBytes("Origin\0");
			panel.Paint += (sender, e) =>
			{
				fixed (byte* text = title) panel.Draw_Ortho_2D_Text(10, 10, (sbyte*)text);
				fixed (byte* text = label) panel.Draw_3D_Text(0.0f, 0.5f, 0.0f, (sbyte*)text);
			};
			form.Controls.Add(panel);
			Application.Run(form);
		}
	}
}
