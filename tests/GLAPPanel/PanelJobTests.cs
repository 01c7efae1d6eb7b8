extern alias glap;
using System.Drawing;
using System.Windows.Forms;
using glap::GLAPPanel;
using Xunit;

public class PanelJobTests
{
	[Fact]
	public void PanelMakesItsContextAndClearsToBackColor()
	{
		Ui.Run(() =>
		{
			using (Form form = new Form { ClientSize = new Size(200, 150) })
			{
				HKGLAPPanelControl panel = new HKGLAPPanelControl { Dock = DockStyle.Fill, BackColor = Color.FromArgb(255, 0, 0), Draw_Grid = BOOLTYPE.False, Draw_Axis = BOOLTYPE.False };
				int[] centre = null;
				panel.Paint += (sender, e) => centre = Ui.Pixel(panel.Width / 2, panel.Height / 2);
				form.Controls.Add(panel);
				form.Show();
				Ui.Pump();
				Assert.Equal(1, panel.MakeGLPanelCurrent());
				Assert.Equal(new[] { 255, 0, 0 }, centre);
			}
		});
	}
}
