using System;
using System.Drawing;
using System.Windows.Forms;

namespace MetroMapVisualization
{
	public partial class Form1
	{
		// The native core this form drives; made when the panel's GL context exists.
		internal unsafe SysManager* gc;

		/// <summary>
		/// The panel's GL context exists now: the map's manager is made with the panel's size as
		/// its screen boundary, and the view set up for 2D drawing in window pixels.
		/// </summary>
		private unsafe void hkglapPanelControl1_Load(object sender, EventArgs e)
		{
			gc = Module1.CreateManager(hkglapPanelControl1.Width, hkglapPanelControl1.Height);
			Module1.SetLayoutMode(gc, radioButton3.Checked ? Module1.LayoutAngularWithLabels : Module1.LayoutAngular);
			Module1.ResizeViewport(gc, hkglapPanelControl1.Width, hkglapPanelControl1.Height);
			Module1.glDisable(0x0B71); // GL_DEPTH_TEST
		}

		private unsafe void hkglapPanelControl1_Paint(object sender, PaintEventArgs e)
		{
			if (gc == null) return;
			Module1.DrawScene(gc);
			for (int i = 0; i < Module1.StationCount(gc); i++)
			{
				int x, y;
				sbyte* name = Module1.GetLabel(gc, i, &x, &y);
				hkglapPanelControl1.Draw_2D_Text(x, y, name);
			}
		}

		private unsafe void hkglapPanelControl1_Resize(object sender, EventArgs e)
		{
			if (gc == null || hkglapPanelControl1.MakeGLPanelCurrent() == 0) return;
			Module1.ResizeViewport(gc, hkglapPanelControl1.Width, hkglapPanelControl1.Height);
			hkglapPanelControl1.Invalidate();
		}

		private unsafe void hkglapPanelControl1_MouseDown(object sender, MouseEventArgs e)
		{
			if (gc != null && e.Button == MouseButtons.Left) Module1.BeginDrag(gc, e.X, e.Y);
		}

		private unsafe void hkglapPanelControl1_MouseMove(object sender, MouseEventArgs e)
		{
			if (gc == null || e.Button != MouseButtons.Left) return;
			Module1.DragTo(gc, e.X, e.Y);
			hkglapPanelControl1.Invalidate();
		}

		/// <summary>
		/// Open Map: the chosen file replaces the open map; Cancel changes nothing.
		/// </summary>
		private unsafe void button2_Click(object sender, EventArgs e)
		{
			if (gc == null || openFileDialog1.ShowDialog(this) != DialogResult.OK) return;
			std.NativeString path;
			Module1.InitString(&path);
			MarshalString(openFileDialog1.FileName, &path);
			Module1.LoadMap(gc, &path);
			Module1.ReleaseString(&path);
			hkglapPanelControl1.Invalidate();
		}

		/// <summary>
		/// Magnification: zoom = Value / 25 about the panel's centre.
		/// </summary>
		private unsafe void trackBar1_Scroll(object sender, EventArgs e)
		{
			if (gc == null) return;
			Module1.SetZoom(gc, trackBar1.Value / 25f);
			hkglapPanelControl1.Invalidate();
		}

		/// <summary>
		/// Font size: the labels become Arial bold at Value × 12 / 35 pt; the panel rebuilds its font.
		/// </summary>
		private unsafe void trackBar2_Scroll(object sender, EventArgs e)
		{
			float points = trackBar2.Value * 12f / 35f;
			hkglapPanelControl1.Font2D_Type.Font = new Font("Arial", points, FontStyle.Bold);
			if (gc != null) Module1.SetFontSize(gc, points);
		}

		/// <summary>
		/// Update Layout: solves new positions and starts moving the stations there.
		/// </summary>
		private unsafe void button1_Click(object sender, EventArgs e)
		{
			if (gc == null) return;
			if (radioButton2.Checked) Module1.SetLayoutMode(gc, Module1.LayoutSmooth);
			if (Module1.UpdateLayout(gc)) timer1.Start();
		}

		private unsafe void timer1_Tick(object sender, EventArgs e)
		{
			if (!Module1.StepLayout(gc))
			{
				timer1.Stop();
				if (Module1.GetLayoutMode(gc) == Module1.LayoutAngularWithLabels) Module1.PlaceLabels(gc);
			}
			hkglapPanelControl1.Invalidate();
		}

		/// <summary>
		/// Update Label: places the labels clear of the links and of each other.
		/// </summary>
		private unsafe void button3_Click(object sender, EventArgs e)
		{
			if (gc == null) return;
			Module1.PlaceLabels(gc);
			hkglapPanelControl1.Invalidate();
		}

		private unsafe void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (gc == null) return;
			Module1.SetDrawBoundary(gc, checkBox1.Checked);
			hkglapPanelControl1.Invalidate();
		}

		private unsafe void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			if (gc == null) return;
			Module1.RotateBoundary(gc);
			hkglapPanelControl1.Invalidate();
		}

		private unsafe void checkBox3_CheckedChanged(object sender, EventArgs e)
		{
			if (gc != null) Module1.SetLabelOrder(gc, checkBox3.Checked);
		}

		private unsafe void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			if (gc != null && radioButton1.Checked) Module1.SetLayoutMode(gc, Module1.LayoutAngular);
		}

		private unsafe void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
			if (gc != null && radioButton3.Checked) Module1.SetLayoutMode(gc, Module1.LayoutAngularWithLabels);
		}
	}
}
