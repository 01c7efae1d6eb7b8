/*
 * Design-time designer for the panel control, whose control field starts null.
 */
using System.Windows.Forms.Design;

namespace GLAPPanel
{
	public class HKGLAPPanelControlDesign : ControlDesigner
	{
		private HKGLAPPanelControl PanelControl;
		
		public HKGLAPPanelControlDesign ()
		{
			PanelControl = null;
		}
	}
}
