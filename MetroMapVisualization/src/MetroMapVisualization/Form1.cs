/*
 * Lays out a window with a drawing panel on the left and a column of sliders, buttons and check
 * boxes on the right. InitializeComponent builds and wires every control. The constructor and each
 * Resize call Form1_Resize, which sizes both panels from the window's outer size. The drawing
 * control closes the form on Escape and repaints on mouse-up. Dispose releases the component
 * container that owns the timer.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel; // For Container
using System.Runtime.InteropServices;
using GLAPPanel;

using System.Diagnostics;
namespace MetroMapVisualization
{
	public partial class Form1 : Form
	{
		public Form1()
		{
			InitializeComponent();
			// Lays the panels out again after the form's automatic scaling to the system font.
			Form1_Resize(this, EventArgs.Empty);
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		private unsafe void MarshalString(String s, std.NativeString* os)
		{
			// The string is copied into unmanaged ANSI memory, so characters outside the current
			// code page are lost before Module1.AssignCString sees them.
			sbyte* ptr = (sbyte*)((void*)Marshal.StringToHGlobalAnsi(s));
			Module1.AssignCString(os, ptr);
			// The buffer is freed only after AssignCString returns, so AssignCString must not keep the
			// pointer; an exception from AssignCString would leak it.
			Marshal.FreeHGlobal((IntPtr)ptr);
		}

		private unsafe void Form1_Load(object sender, EventArgs e)
		{


		}

		private unsafe void hkglapPanelControl1_MouseUp(object sender, MouseEventArgs e)
		{
			// Refresh repaints the drawing control at once, rather than waiting for a later paint,
			// each time a mouse button is released over it.
			hkglapPanelControl1.Refresh();
		}

		private unsafe void hkglapPanelControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// This handler is attached to the drawing control's KeyDown, so Escape closes the
			// window only while that control has keyboard focus.
			if (e.KeyCode == Keys.Escape)
			{
				base.Close();
			}
		}

		private unsafe void Form1_Resize(object sender, EventArgs e)
		{
			this.panel1.Location = new Point(8, 8);
			Size size = this.panel2.Size;
			// The 32 and 56 margins come from the outer window size, so they absorb the borders
			// and title bar. At 1024x600 with panel2 at 225 wide, panel1 is 767x544.
			this.panel1.Size = new Size(base.Size.Width - size.Width - 32, base.Size.Height - 56);
			this.panel2.Location = new Point(this.panel1.Size.Width + 16, 8);
			// Keeps the side panel at its own width, the one panel1 was sized for.
			this.panel2.Size = new Size(size.Width, base.Size.Height - 56);
			hkglapPanelControl1.Location = new Point(8, 8);
			// Insets the drawing control 8 pixels on each side of panel1, so a 767x544 panel1
			// gives a 751x528 control.
			hkglapPanelControl1.Size = new Size(this.panel1.Size.Width - 16, this.panel1.Size.Height - 16);
		}

        [System.Diagnostics.DebuggerStepThrough]
		private unsafe void InitializeComponent()
		{
			this.components = new Container();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.button1 = new System.Windows.Forms.Button();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.hkglapPanelControl1 = new GLAPPanel.HKGLAPPanelControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.trackBar2.BeginInit();
			this.trackBar1.BeginInit();
			this.SuspendLayout();
			
			//
			// panel1
			//
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.hkglapPanelControl1);
			this.panel1.ForeColor = SystemColors.ActiveCaptionText;

			this.panel1.Location = new Point(12, 12);

			this.panel1.Name = "panel1";

			panel1.Size = new Size(763, 537);

			this.panel1.TabIndex = 1;
			//
			// hkglapPanelControl1
			//
			this.hkglapPanelControl1.Accum_Buffer = BOOLTYPE.False;
			this.hkglapPanelControl1.Alpha_Buffer = BOOLTYPE.False;
			this.hkglapPanelControl1.Aux_Buffer = BOOLTYPE.False;

			this.hkglapPanelControl1.BackColor = Color.White;

			this.hkglapPanelControl1.Color_Bit = COLORBITS.COLOR_BIT_32;
			this.hkglapPanelControl1.Default_Setting = BOOLTYPE.True;
			this.hkglapPanelControl1.Default_Viewport = BOOLTYPE.True;
			this.hkglapPanelControl1.Depth_Bit = DEPTHBITS.DEPTH_BIT_16;
			this.hkglapPanelControl1.Draw_Axis = BOOLTYPE.False;
			this.hkglapPanelControl1.Draw_Axis_Pos = DRAWAXISPOS.Corner;
			this.hkglapPanelControl1.Draw_Grid = BOOLTYPE.False;
			this.hkglapPanelControl1.Font2D_Enable = BOOLTYPE.True;
			this.hkglapPanelControl1.Font2D_Type.Bold = FONTBOLD.DONTCARE;
			this.hkglapPanelControl1.Font2D_Type.Charset = FONTCHARSET.ANSI_SET;
			this.hkglapPanelControl1.Font2D_Type.Color = Color.FromArgb(0, 0, 0);
			this.hkglapPanelControl1.Font2D_Type.Font = new Font("Arial", 12f, FontStyle.Bold);
			this.hkglapPanelControl1.Font2D_Type.Pitch = FONTPITCH.DEFAULT;
			this.hkglapPanelControl1.Font3D_DrawMode = OUTLINEFONTDRAWMODE.FONT_LINES;
			this.hkglapPanelControl1.Font3D_Enable = BOOLTYPE.False;
			this.hkglapPanelControl1.Font3D_Type.Bold = FONTBOLD.DONTCARE;
			this.hkglapPanelControl1.Font3D_Type.Charset = FONTCHARSET.ANSI_SET;
			this.hkglapPanelControl1.Font3D_Type.Color = Color.FromArgb(0, 0, 0);
			this.hkglapPanelControl1.Font3D_Type.Font = new Font("Arial", 12f, FontStyle.Bold);
			this.hkglapPanelControl1.Font3D_Type.Pitch = FONTPITCH.DEFAULT;


			this.hkglapPanelControl1.ForeColor = SystemColors.ButtonHighlight;

			this.hkglapPanelControl1.Location = new Point(3, 3);

			this.hkglapPanelControl1.Name = "hkglapPanelControl1";
			this.hkglapPanelControl1.SceneSlide_KeyBtn = KEYMODIFIERS.None;
			this.hkglapPanelControl1.SceneSlide_MouseBtn = MouseButtons.Middle;
			this.hkglapPanelControl1.SceneSlide_Resolution = 100f;
			this.hkglapPanelControl1.SceneZoom_Resolution = 1000f;

			this.hkglapPanelControl1.Size = new Size(753, 529);

			this.hkglapPanelControl1.Stencil_Buffer = BOOLTYPE.False;
			this.hkglapPanelControl1.TabIndex = 1;
			this.hkglapPanelControl1.Track_KeyBtn = KEYMODIFIERS.Shift;
			this.hkglapPanelControl1.Track_MouseBtn = MouseButtons.Middle;
			this.hkglapPanelControl1.Viewport_Change = BOOLTYPE.False;
			this.hkglapPanelControl1.Viewport_Control = BOOLTYPE.True;
			this.hkglapPanelControl1.Viewport_Tag = BOOLTYPE.True;
			this.hkglapPanelControl1.Load += new EventHandler(this.hkglapPanelControl1_Load);
			this.hkglapPanelControl1.Paint += new PaintEventHandler(this.hkglapPanelControl1_Paint);
			this.hkglapPanelControl1.MouseMove += new MouseEventHandler(this.hkglapPanelControl1_MouseMove);
			this.hkglapPanelControl1.MouseDown += new MouseEventHandler(this.hkglapPanelControl1_MouseDown);
			this.hkglapPanelControl1.Resize += new EventHandler(this.hkglapPanelControl1_Resize);
			this.hkglapPanelControl1.MouseUp += new MouseEventHandler(this.hkglapPanelControl1_MouseUp);
			this.hkglapPanelControl1.KeyDown += new KeyEventHandler(this.hkglapPanelControl1_KeyDown);
			//
			// panel2
			//
			this.panel2.BorderStyle = BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.button3);
			this.panel2.Controls.Add(this.button2);
			this.panel2.Controls.Add(this.checkBox3);
			this.panel2.Controls.Add(this.checkBox2);
			this.panel2.Controls.Add(this.checkBox1);
			this.panel2.Controls.Add(this.radioButton3);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.trackBar2);
			this.panel2.Controls.Add(this.button1);
			this.panel2.Controls.Add(this.radioButton2);
			this.panel2.Controls.Add(this.radioButton1);
			this.panel2.Controls.Add(this.trackBar1);
			this.panel2.Controls.Add(this.label1);

			this.panel2.Location = new Point(781, 12);

			this.panel2.Name = "panel2";

			this.panel2.Size = new Size(225, 537);

			this.panel2.TabIndex = 2;
			//
			// button3
			//

			this.button3.Location = new Point(16, 305);

			this.button3.Name = "button3";

			this.button3.Size = new Size(138, 28);

			this.button3.TabIndex = 13;
			this.button3.Text = "Update Label";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Visible = false;
			this.button3.Click += new EventHandler(this.button3_Click);
			//
			// button2
			//

			this.button2.Location = new Point(16, 234);

			this.button2.Name = "button2";

			this.button2.Size = new Size(138, 31);

			this.button2.TabIndex = 12;
			this.button2.Text = "Open Map";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			//
			// checkBox3
			//
			this.checkBox3.AutoSize = true;

			this.checkBox3.Location = new Point(16, 398);

			this.checkBox3.Name = "checkBox3";

			this.checkBox3.Size = new Size(118, 16);

			this.checkBox3.TabIndex = 11;
			this.checkBox3.Text = "gc->setLabelOrder()";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.checkBox3.Visible = false;
			this.checkBox3.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
			//
			// checkBox2
			//
			this.checkBox2.AutoSize = true;

			this.checkBox2.Location = new Point(16, 376);

			this.checkBox2.Name = "checkBox2";

			this.checkBox2.Size = new Size(110, 16);

			this.checkBox2.TabIndex = 10;
			this.checkBox2.Text = "Rotate screen ratio";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			//
			// checkBox1
			//
			this.checkBox1.AutoSize = true;

			this.checkBox1.Location = new Point(16, 353);

			this.checkBox1.Name = "checkBox1";

			this.checkBox1.Size = new Size(138, 16);

			this.checkBox1.TabIndex = 9;
			this.checkBox1.Text = "Enable screen Boundary";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			//
			// radioButton3
			//
            
			this.radioButton3.AutoSize = true;
            
			this.radioButton3.Checked = true;
			this.radioButton3.Font = new Font("PMingLiU", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);

			this.radioButton3.Location = new Point(16, 193);

			this.radioButton3.Name = "radioButton3";

			this.radioButton3.Size = new Size(153, 20);

			this.radioButton3.TabIndex = 7;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "Angular with Labels";
			this.radioButton3.UseVisualStyleBackColor = true;
			this.radioButton3.Visible = false;
			this.radioButton3.CheckedChanged += new EventHandler(this.radioButton3_CheckedChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Font = new Font("PMingLiU", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);

			this.label2.Location = new Point(13, 83);

			this.label2.Name = "label2";

			this.label2.Size = new Size(64, 16);

			this.label2.TabIndex = 6;
			this.label2.Text = "Font size";
			//
			// trackBar2
			//

			this.trackBar2.Location = new Point(4, 107);

			this.trackBar2.Maximum = 50;
			this.trackBar2.Minimum = 1;
			this.trackBar2.Name = "trackBar2";

			this.trackBar2.Size = new Size(211, 45);

			this.trackBar2.TabIndex = 5;
			this.trackBar2.Value = 35;
			this.trackBar2.Scroll += new EventHandler(this.trackBar2_Scroll);
			//
			// button1
			//

			this.button1.Location = new Point(16, 271);

			this.button1.Name = "button1";

			this.button1.Size = new Size(138, 28);

			this.button1.TabIndex = 4;
			this.button1.Text = "Update Layout";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			//
			// radioButton2
			//
			this.radioButton2.AutoSize = true;
			this.radioButton2.Font = new Font("PMingLiU", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);

			this.radioButton2.Location = new Point(16, 157);

			this.radioButton2.Name = "radioButton2";

			this.radioButton2.Size = new Size(74, 20);

			this.radioButton2.TabIndex = 3;
			this.radioButton2.Text = "Smooth";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.Visible = false;
			//
			// radioButton1
			//
			this.radioButton1.AutoSize = true;
			this.radioButton1.Font = new Font("PMingLiU", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);

			this.radioButton1.Location = new Point(119, 157);

			this.radioButton1.Name = "radioButton1";

			this.radioButton1.Size = new Size(77, 20);

			this.radioButton1.TabIndex = 2;
			this.radioButton1.Text = "Angular";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.Visible = false;
			this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
			//
			// trackBar1
			//

			this.trackBar1.Location = new Point(3, 35);

			this.trackBar1.Maximum = 50;
			this.trackBar1.Name = "trackBar1";

			this.trackBar1.Size = new Size(211, 45);

			this.trackBar1.TabIndex = 1;
			this.trackBar1.Value = 25;
			this.trackBar1.Scroll += new EventHandler(this.trackBar1_Scroll);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Font = new Font("PMingLiU", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);

			this.label1.Location = new Point(13, 12);

			this.label1.Name = "label1";

			this.label1.Size = new Size(95, 16);

			this.label1.TabIndex = 0;
			this.label1.Text = "Magnification";
			//
			// timer1
			//
			this.timer1.Interval = 30;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			//
			// openFileDialog1
			//
			this.openFileDialog1.FileName = "openFileDialog1";
			//
			// Form1
			//
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1008, 561);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "Form1";
			this.Text = "Metro Map Visualization";
			this.Load += new EventHandler(this.Form1_Load);
			this.Resize += new EventHandler(this.Form1_Resize);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.trackBar2.EndInit();
			this.trackBar1.EndInit();
			this.ResumeLayout(false);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally makes base.Dispose run even if disposing the container throws. The
				// finalizer path skips the container because the managed objects it holds may
				// already be gone.
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		// Form1 Designer

		private IContainer components = null;

		private Panel panel1;

		private HKGLAPPanelControl hkglapPanelControl1;

		private Panel panel2;

		private Label label1;

		private TrackBar trackBar1;

		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private Button button1;
		private Label label2;
		private TrackBar trackBar2;
		private RadioButton radioButton3;
		private CheckBox checkBox1;
		private CheckBox checkBox2;
		private CheckBox checkBox3;
		private System.Windows.Forms.Timer timer1;
		private OpenFileDialog openFileDialog1;
		private Button button2;
		private Button button3;
	}
}
