using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;

namespace GLAPPanel {
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(HKGLAPPanelControl))]
	[Designer(typeof(HKGLAPPanelControlDesign))]
	public unsafe partial class HKGLAPPanelControl : UserControl {
		private System.ComponentModel.Container components = null;

		// OPENGL CONSTANTS
		private static class GLConst {
			public const uint GL_LINES = 0x0001;
			public const uint GL_LINE_BIT = 0x00000004;
			public const uint GL_POLYGON_BIT = 0x00000008;
			public const uint GL_LIGHTING_BIT = 0x00000040;
			public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
			public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
			public const uint GL_LIST_BIT = 0x00020000;
			public const uint GL_LIGHTING = 0x0B50;
			public const uint GL_COLOR_MATERIAL = 0x0B57;
			public const uint GL_BLEND = 0x0BE2;
			public const uint GL_UNSIGNED_BYTE = 0x1401;
		}

		// HANDLE INFORMATION
		unsafe private HWND__* m_hwnd = null;
		unsafe private HDC__* m_hdc = null;
		unsafe private HGLRC__* m_hglrc = null;
		
		// PIXEL AND DEPTH PARAMETERS
		private byte m_Color_Bit;
		private byte m_Alpha_Buffer_Flag;
		private byte m_Accum_Buffer_Flag;
		private byte m_Z_Buffer_Bit;
		private byte m_Stencil_Buffer_Flag;
		private byte m_Aux_Buffer_Flag;
		
		// 2D FONT PARAMETERS
		private uint base_2D_Font;
		private int IfUse_2D_Font;
		private GARTETROFont2DType m_Font2D_Type;
		
		//3D FONT PARAMETERS
		private uint base_3D_Font;
		private int IfUse_3D_Font;
		private GARTETROFont2DType m_Font3D_Type;
		private float m_Font3D_Extru;
		private OUTLINEFONTDRAWMODE m_Font3D_Draw;
		unsafe private _GLYPHMETRICSFLOAT* m_gmf;
		
		//OPENGL CONTROL PARAMETERS
		unsafe private HKViewport* ViewPortControl;
		private int IfDefaultSetting;
		private int IfDrawFrame;
		private int IfDrawAxis;
		private DRAWAXISPOS DrawAxisPos;
		private int IfDefaultViewport;
		private int IfViewportCtrl;
		private int IfViewportChange;
		private int IfDrawViewportTag;
		private MouseButtons TrackMouseBtn;
		private bool IfTrackMouseDown;
		private MouseButtons SlideMouseBtn;
		private bool IfSlideMouseDown;
		private Keys TrackKeyBtn;
		private bool IfTrackKeyDown;
		private Keys SlideKeyBtn;
		private bool IfSlideKeyDown;


		private float SlideRes;
		private float ZoomRes;

		// FONT PROPERTY CHANGED HANDLERS
		private Font2DTypePropertyEventHandler tcFont2DTypeProperty;
		private Font2DTypePropertyEventHandler tcFont3DTypeProperty;
		
		public HKGLAPPanelControl() {
			tcFont2DTypeProperty = null;
			tcFont3DTypeProperty = null;
			InitializeComponent();
		}//END CONSTRUCT

		unsafe private void InitializeComponent() {
			this.Name = "HKGLAPPanelControl";
			this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.ResizeRedraw|ControlStyles.Opaque, true);

			m_Color_Bit=32;
			m_Alpha_Buffer_Flag=0;
			m_Accum_Buffer_Flag=0;
			m_Z_Buffer_Bit=32;
			m_Stencil_Buffer_Flag=0;
			m_Aux_Buffer_Flag=0;

			IfUse_2D_Font=1;
			m_Font2D_Type=new GARTETROFont2DType();
			m_Font2D_Type.PropertyChanged+=new Font2DTypePropertyEventHandler(m_font2d_type_PropertyChanged);
			IfUse_3D_Font=0;
			m_Font3D_Type=new GARTETROFont2DType();
			m_Font3D_Type.PropertyChanged+=new Font2DTypePropertyEventHandler(m_font3d_type_PropertyChanged);
			m_Font3D_Extru=0.1f;
			m_Font3D_Draw=OUTLINEFONTDRAWMODE.FONT_POLYGONS;
			m_gmf=null;

			HKViewport* vp_mem=(HKViewport*)Module1.@new(440);
			bool vp_built=false;
			try {
				ViewPortControl=(vp_mem != null) ? Module1.ConstructViewport(vp_mem) : null;
				vp_built=true;
			}
			finally {
				if(!vp_built) Module1.delete(vp_mem);
			}
			Module1.InitViewport(ViewPortControl, this.Width, this.Height, 0);
			IfDefaultSetting=1;
			IfDrawFrame=1;
			IfDrawAxis=1;
			DrawAxisPos=DRAWAXISPOS.Corner;
			IfDefaultViewport=1;
			IfViewportCtrl=1;
			IfViewportChange=0;
			IfDrawViewportTag=1;
			TrackMouseBtn=MouseButtons.Middle;
			IfTrackMouseDown=false;
			SlideMouseBtn=MouseButtons.Middle;
			IfSlideMouseDown=false;
			TrackKeyBtn=Keys.Alt;
			IfTrackKeyDown=false;
			SlideKeyBtn=Keys.None;
			IfSlideKeyDown= true;
			SlideRes=100.0f;
			ZoomRes=1000.0f;
		}//END INITIAL
		
		/// <summary>
		/// Order matters: detach the context before releasing the DC and deleting the context. Font
		/// lists are deleted afterwards. Returns false when no context exists, so calling it twice
		/// is harmless.
		/// </summary>
		unsafe protected bool ReleaseGL() {
			if(m_hglrc != null) {
				Module1.wglMakeCurrent(null, null);
				Module1.ReleaseDC(m_hwnd, m_hdc); m_hdc = null;
				Module1.wglDeleteContext(m_hglrc); m_hglrc = null;
				
				Kill2DFont();
				Kill3DFont();
				return true;
			}//END IF
			
			return false;
		}//END RELEASE
		
		unsafe protected void ResizeGL() {
			// This is skipped until both the DC and the context exist. Resize events that fire
			// before InitialGL do nothing.
			if(m_hdc != null && m_hglrc != null) {
				int width=this.Width; 
				int height=this.Height;
				
				// The viewport resize issues GL calls, so this panel's context must be current
				// first.
				Module1.wglMakeCurrent(m_hdc, m_hglrc);
				Module1.ResizeViewport(ViewPortControl, width, height);
			}//END IF
		}//END RESIZE

		protected void DrawGLFrame() {
			int i;
			float tmp;
			
			// Lighting and line width are saved and restored, so the grid does not change the
			// caller's state.
			Module1.glPushAttrib(GLConst.GL_LIGHTING_BIT | GLConst.GL_LINE_BIT);
 				Module1.glDisable(GLConst.GL_LIGHTING);
				Module1.glLineWidth(1.0f);
				
				Module1.glColor3ub(0, 0, 0);
				Module1.glBegin(GLConst.GL_LINES);
					Module1.glVertex3f(0.0f, 0.0f, 100.0f); 
					Module1.glVertex3f(0.0f, 0.0f, -100.0f);
					Module1.glVertex3f(100.0f, 0.0f, 0.0f); 
					Module1.glVertex3f(-100.0f, 0.0f, 0.0f);
				Module1.glEnd();
				
				Module1.glLineWidth(0.1f);
				Module1.glColor3f(0.5f, 0.5f, 0.5f);
				Module1.glBegin(GLConst.GL_LINES);
					// Gray grid lines sit at ±1 through ±99, 4 lines per step. That is 99*4 = 396
					// lines on top of the 2 axes, all 200 units long.
					i=1;
					do {
						tmp=i;
						Module1.glVertex3f(tmp, 0.0f, 100.0f); 
						Module1.glVertex3f(tmp, 0.0f, -100.0f);
						
						tmp=-tmp;
						Module1.glVertex3f(tmp, 0.0f, 100.0f); 
						Module1.glVertex3f(tmp, 0.0f, -100.0f);
						
						tmp=i;
						Module1.glVertex3f(100.0f, 0.0f, tmp); 
						Module1.glVertex3f(-100.0f, 0.0f, tmp);
						
						tmp=-tmp;
						Module1.glVertex3f(100.0f, 0.0f, tmp); 
						Module1.glVertex3f(-100.0f, 0.0f, tmp);
						
						i++;
					}
					while(i<100);
				Module1.glEnd();
			Module1.glPopAttrib();

		}//END DRWAFRAME
		
		unsafe protected void SetGLClearColor(Color clear_color) {
			// The context must be current for glClearColor to reach this panel. Setting BackColor
			// before the context exists has no effect on GL.
			Module1.wglMakeCurrent(m_hdc, m_hglrc);
			
			float r, g, b, a;
			// Bytes 0..255 are scaled to 0..1 for glClearColor. For example, R=128 gives about
			// 0.502.
			r=(float)((double) clear_color.R/255.0);
			g=(float)((double) clear_color.G/255.0);
			b=(float)((double) clear_color.B/255.0);
			a=(float)((double) clear_color.A/255.0);
			Module1.glClearColor(r, g, b, a);
		}//END SET CLEAR COLOR
		
		protected void Kill2DFont() {
			// This must match the 96 lists the 2D font is built with.
			Module1.glDeleteLists(base_2D_Font, 96);
		}//END KILL 2D FONT

		protected void m_font2d_type_PropertyChanged(object sender, Font2DTypePropertyEventArgs e) {
			// Each listed property rebuilds the 2D lists. Other properties, such as Color, only
			// trigger a repaint, since color is applied per draw call.
			switch(e.Property)
			{
				case mcFont2DTypeProperty.Font:
					Build2DFont();
					break;
				case mcFont2DTypeProperty.Bold:
					Build2DFont();
					break;
				case mcFont2DTypeProperty.Charset:
					Build2DFont();
					break;
				case mcFont2DTypeProperty.Pitch:
					Build2DFont();
					break;
			}//END SWITCH
			
			this.Invalidate();
			
			// The control's own repaint happens first, then listeners are notified with the same
			// event arguments.
			if(tcFont2DTypeProperty != null) {
				raise_Font2DTypePropertyChanged(this, e);
			}//ENDIF
		}//END FONT2D TYPE CHANGE
			
		unsafe protected void Kill3DFont() {
			// This must match the 256 lists the 3D font uses. The glyph metrics buffer is freed
			// with it and nulled, so a second call does not free it again.
			Module1.glDeleteLists(base_3D_Font, 256);
			_GLYPHMETRICSFLOAT* tmp_gmf=m_gmf;
			if(tmp_gmf != null) {
				Module1.FreeMemory(tmp_gmf); m_gmf = null;
			}//END IF
		}//END KILL 3D FONT
		
		protected void m_font3d_type_PropertyChanged(object sender, Font2DTypePropertyEventArgs e) {
			// Mirror of the 2D handler, but it rebuilds the outline-font lists.
			switch(e.Property)
			{
				case mcFont2DTypeProperty.Font:
					Build3DFont();
					break;
				case mcFont2DTypeProperty.Bold:
					Build3DFont();
					break;
				case mcFont2DTypeProperty.Charset:
					Build3DFont();
					break;
				case mcFont2DTypeProperty.Pitch:
					Build3DFont();
					break;
			}//END SWITCH		

			this.Invalidate();

			if(tcFont3DTypeProperty != null) {
				raise_Font3DTypePropertyChanged(this, e);
			}//ENDIF
		}//END FONT3D TYPE CHANGE

		#region PropertyFunction
		
		///<summary>
		///Window Frame Pixel Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("Color Depth for each pixel")]
		[DefaultValue(2)]
		public COLORBITS Color_Bit {
			get {
				// Any stored depth other than 24 or 32 reads back as 16 bits.
				switch(m_Color_Bit)
				{
					case 16:
						return COLORBITS.COLOR_BIT_16;
					case 24:
						return COLORBITS.COLOR_BIT_24;
					case 32:
						return COLORBITS.COLOR_BIT_32;
					default:
						return COLORBITS.COLOR_BIT_16;
				}//END SWITCH
			}
			set {
				switch(value)
				{
					case COLORBITS.COLOR_BIT_16:
						m_Color_Bit=16;
						break;
					case COLORBITS.COLOR_BIT_24:
						m_Color_Bit=24;
						break;
					case COLORBITS.COLOR_BIT_32:
						m_Color_Bit=32;
						break;
				}//END SWITCH
			}
		}//END COLOR BIT

		///<summary>
		///Window Frame Alpha Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using alpha buffer")]
		[DefaultValue(0)]
		public BOOLTYPE Alpha_Buffer {
			get {
				return (BOOLTYPE) m_Alpha_Buffer_Flag;
			}
			set {
				m_Alpha_Buffer_Flag=(byte) value;
			}
		}//End Alpha_Buffer
		
		///<summary>
		///Window Frame Accmulation Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using accumulation buffer")]
		[DefaultValue(0)]
		public BOOLTYPE Accum_Buffer {
			get {
				return (BOOLTYPE) m_Accum_Buffer_Flag;
			}
			set {
				m_Accum_Buffer_Flag=(byte) value;
			}
		}//END ACCUM BUFFER
		
		///<summary>
		///Window Frame ZBuffer Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("Z-Buffer Depth for each pixel")]
		[DefaultValue(1)]
		public DEPTHBITS Depth_Bit {
			get {
				// Values other than 32 read and write as 16, so the Z depth is always 16 or 32.
				switch(m_Z_Buffer_Bit)
				{
					case 16:
						return DEPTHBITS.DEPTH_BIT_16;
					case 32:
						return DEPTHBITS.DEPTH_BIT_32;
					default:
						return DEPTHBITS.DEPTH_BIT_16;
				}//END SWITCH
			}
			set {
				switch(value)
				{
					case DEPTHBITS.DEPTH_BIT_16:
						m_Z_Buffer_Bit=16;
						break;
					case DEPTHBITS.DEPTH_BIT_32:
						m_Z_Buffer_Bit=32;
						break;
					default:
						m_Z_Buffer_Bit=16;
						break;
				}//END SWITCH
			}
		}//END DEPTH BUFFER
		
		
		///<summary>
		///Window Frame Stencil Buffer Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using stencil buffer")]
		[DefaultValue(0)]
		public BOOLTYPE Stencil_Buffer {
			get {
				return (BOOLTYPE) m_Stencil_Buffer_Flag;
			}
			set {
				m_Stencil_Buffer_Flag=(byte) value;
			}
		}//END STECIL BUFFER
		
		
		///<summary>
		///Window Frame Auxiliary Buffer Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using Auxiliary buffer")]
		[DefaultValue(0)]
		public BOOLTYPE Aux_Buffer {
			get {
				return (BOOLTYPE) m_Aux_Buffer_Flag;
			}
			set {
				m_Aux_Buffer_Flag=(byte) value;
			}
		}//END AUX BUFFER
		
		
		///<summary>
		///Window Frame 2D FONT Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using 2D Bitmap Font")]
		[DefaultValue(1)]
		public BOOLTYPE Font2D_Enable {
			get {
				return (BOOLTYPE) IfUse_2D_Font;
			}
			set {
				// The font is rebuilt only on an actual change, followed by a repaint.
				if(IfUse_2D_Font != (int)value) {
					IfUse_2D_Font=(int)value;
					Build2DFont();
					this.Invalidate();	
				}//END IF
			}
		}//END FONT2D ENABLE
		
		
		///<summary>
		///Window Frame 2D FONT Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("2D Bitmap Font setting")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public GARTETROFont2DType Font2D_Type {
			get {
				return m_Font2D_Type;
			}
			set {
				// A new font object takes over the PropertyChanged subscription and rebuilds the font.
				if(m_Font2D_Type != value) {
					m_Font2D_Type.PropertyChanged-=new Font2DTypePropertyEventHandler(m_font2d_type_PropertyChanged);
					m_Font2D_Type=value;	
					m_Font2D_Type.PropertyChanged+=new Font2DTypePropertyEventHandler(m_font2d_type_PropertyChanged);
					Build2DFont();
					this.Invalidate();
				}//END IF
			}
		}//END FONT2D TYPE
		
		
		///<summary>
		///Window Frame 3D FONT Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("If using 3D Outline Font")]
		[DefaultValue(0)]
		public BOOLTYPE Font3D_Enable {
			get {
				return (BOOLTYPE) IfUse_3D_Font;
			}
			set {
				if(IfUse_3D_Font != (int) value) {
					IfUse_3D_Font=(int) value;
					Build3DFont();
					this.Invalidate();
				}//END IF
			}
		}//END FONT3D ENABLE
		
		
		///<summary>
		///Window Frame 3D FONT Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("3D Outline Font setting")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public GARTETROFont2DType Font3D_Type {
			get {
				return m_Font3D_Type;
			}
			set {
				if(m_Font3D_Type != value) {
					m_Font3D_Type.PropertyChanged-=new Font2DTypePropertyEventHandler(m_font3d_type_PropertyChanged);
					m_Font3D_Type=value;
					m_Font3D_Type.PropertyChanged+=new Font2DTypePropertyEventHandler(m_font3d_type_PropertyChanged);
					Build3DFont();
					this.Invalidate();
				}//END IF
			}
		}//END FONT3D TYPE
		
		///<summary>
		///Window Frame 3D FONT Extrution Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("Extrusion of 3D Outline Font")]
		[DefaultValue(0.1f)] 
		public float Font3D_Extrution {
			get {
				return m_Font3D_Extru;
			}
			set {
				// Any change to extrusion or draw mode rebuilds the 3D lists, because these values
				// are fixed into the lists.
				if(m_Font3D_Extru != value) {
					m_Font3D_Extru=value;
					Build3DFont();
					this.Invalidate();
				}//END IF
			}
		}//END Font3D_Extrution
		
		///<summary>
		///Window Frame 3D FONT Drawing Information
		///</summary>
		[Category("GLPanel Format")]
		[Description("Drawing Mode of 3D Outline Font")]
		[DefaultValue(OUTLINEFONTDRAWMODE.FONT_POLYGONS)]
		public OUTLINEFONTDRAWMODE Font3D_DrawMode {
			get {
				return m_Font3D_Draw;	
			}
			set {
				if(m_Font3D_Draw != value) {
					m_Font3D_Draw=value;
					Build3DFont();	
					this.Invalidate();
				}//END IF
			}
		}//END Font3D_DrawMode
		
		///<summary>
		///OpenGL Background Color Information
		///</summary>
		override public Color BackColor {
			get {
				return base.BackColor;	
			}
			set {
				// The base control stores the color first. The GL clear color is then taken from
				// the stored value.
				if(BackColor != value) {
					base.BackColor=value;
					SetGLClearColor(this.BackColor);
					this.Invalidate();
				}//END IF
			}
		}//END BACKCOLOR
		
		///<summary>
		///Many Default OpenGL Environment Setting
		///</summary>
		[Category("GLPanel Control")]
		[Description("If using default OpenGL environment setting")]
		[DefaultValue(1)]
		public BOOLTYPE Default_Setting {
			get {
				return (BOOLTYPE) IfDefaultSetting;	
			}
			set {
				if(IfDefaultSetting != (int) value) {
					IfDefaultSetting=(int) value;
					this.Invalidate();
				}//END IF
			}
		}//END DEFAULT SETTING
		
		///<summary>
		///Draw Ground Grid
		///</summary>
		[Category("GLPanel Control")]
		[Description("If draw grid plane")]
		[DefaultValue(1)]
		public BOOLTYPE Draw_Grid {
			get{
				return (BOOLTYPE) IfDrawFrame;	
			}
			set {
				if(IfDrawFrame != (int) value) {
					IfDrawFrame=(int) value;
					this.Invalidate();
				}//END IF
			}
		}//END DRAWGRID

		///<summary>
		///Draw Model Coordinate
		///</summary>		
		[Category("GLPanel Control")]
		[Description("If draw coordinate axis")]
		[DefaultValue(1)]
		public BOOLTYPE Draw_Axis {
			get {
				return (BOOLTYPE) IfDrawAxis;	
			}
			set {
				if(IfDrawAxis != (int) value) {
					IfDrawAxis=(int) value;
					this.Invalidate();
				}//END IF
			}
		}//END DRAWAXIS
		
		///<summary>
		///Model Coordinate Drawing Position
		///</summary>
		[Category("GLPanel Control")]
		[Description("Draw position of coordinate axis")]
		[DefaultValue(DRAWAXISPOS.Corner)]
		public DRAWAXISPOS Draw_Axis_Pos {
			get {
				return DrawAxisPos;	
			}
			set {
				if(DrawAxisPos != value) {
					DrawAxisPos=value;
					this.Invalidate();
				}//END IF
			}
		}//END DRAWAXISPOSITION

		///<summary>
		///Default Observation Viewport
		///</summary>
		[Category("GLPanel Control")]
		[Description("If using build-in viewport")]
		[DefaultValue(1)]
		public BOOLTYPE Default_Viewport {
			get {
				return (BOOLTYPE) IfDefaultViewport;	
			}
			set {
				if(IfDefaultViewport != (int) value) {
					IfDefaultViewport=(int) value;
					this.Invalidate();
				}//END IF
			}
		}//END DEFAULTVIEWPORT
		
		///<summary>
		///Viewport Controller
		///</summary>
		[Category("GLPanel Control")]
		[Description("If using build-in viewport controller")]
		[DefaultValue(1)]
		public BOOLTYPE Viewport_Control {
			get {
				return (BOOLTYPE) IfViewportCtrl;	
			}
			set {
				if(IfViewportCtrl != (int) value) {
					IfViewportCtrl=(int) value;
				}//END IF
			}
		}//END VIEWPORTCONTROL
		
		///<summary>
		///PreDefined Viewport Observation
		///</summary>
		[Category("GLPanel Control")]
		[Description("If using build-in change viewport function")]
		[DefaultValue(0)]
		public BOOLTYPE Viewport_Change {
			get {
				return (BOOLTYPE) IfViewportChange;
			}
			set {
				if(IfViewportChange != (int) value) {
					IfViewportChange=(int) value;
				}//END IF
			}
		}//END VIEWPORTCHANGE
		
		///<summary>
		///Summary of Viewport
		///</summary>
		[Category("GLPanel Control")]
		[Description("If draw viewport tag")]
		[DefaultValue(1)]
		public BOOLTYPE Viewport_Tag {
			get {
				return (BOOLTYPE) IfDrawViewportTag;
			}
			set {
				if(IfDrawViewportTag != (int) value) {
					IfDrawViewportTag=(int) value;
					this.Invalidate();
				}//END IF
			}
		}//END VIEWPORTTAG

		///<summary>
		///Trackball Trigger Mouse Button
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify which mouse button trigger trackball")]
		[DefaultValue(MouseButtons.Middle)]
		public MouseButtons Track_MouseBtn {
			get {
				return TrackMouseBtn;	
			}
			set {
				TrackMouseBtn=value;
			}
		}//END TRACK MOUSE BUTTON
		
		///<summary>
		///Slide Trigger Mouse Button
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify which mouse button trigger scene slider")]
		[DefaultValue(MouseButtons.Middle)]
		public MouseButtons SceneSlide_MouseBtn {
			get {
				return SlideMouseBtn;	
			}
			set {
				SlideMouseBtn=value;
			}
		}//END SLIDE MOUSE BUTTON
		
		///<summary>
		///Trackball Trigger KEY Modifier
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify which key modifer trigger trackball")]
		[DefaultValue(KEYMODIFIERS.Alt)]
		public KEYMODIFIERS Track_KeyBtn {
			get {
		  	switch(TrackKeyBtn)
				{
				  case Keys.None:
				    return KEYMODIFIERS.None;
				  case Keys.Alt:
				    return KEYMODIFIERS.Alt;
				  case Keys.Control:
				    return KEYMODIFIERS.Ctrl;
				  case Keys.Shift:
				    return KEYMODIFIERS.Shift;
				  default:
				    return KEYMODIFIERS.None;		
				}//END SWITCH
			}
			set{
				// The flag is cleared for real modifiers and forced true for None. No key-down
				// event ever arrives for "no modifier", so this preset is what makes a None
				// binding usable.
				IfTrackKeyDown=false;
				switch(value)
				{
					case KEYMODIFIERS.None:
						IfTrackKeyDown=true;
						TrackKeyBtn=Keys.None;
						break;
					case KEYMODIFIERS.Alt:
						TrackKeyBtn=Keys.Alt;
						break;
					case KEYMODIFIERS.Ctrl:
						TrackKeyBtn=Keys.Control;
						break;
					case KEYMODIFIERS.Shift:
						TrackKeyBtn=Keys.Shift;
						break;
					default:
						IfTrackKeyDown=true;
						TrackKeyBtn=Keys.None;
						break;
				}//END SWITCH
			}
		}//END TRACKKEYBUTTON
		
		///<summary>
		///Scene Slide  Trigger Key Modifier
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify which key modifer trigger scene slider")]
		[DefaultValue(KEYMODIFIERS.None)]
		public KEYMODIFIERS SceneSlide_KeyBtn {
			get {
		  	switch(SlideKeyBtn)
				{
				  case Keys.None:
				    return KEYMODIFIERS.None;
				  case Keys.Alt:
				    return KEYMODIFIERS.Alt;
				  case Keys.Control:
				    return KEYMODIFIERS.Ctrl;
				  case Keys.Shift:
				    return KEYMODIFIERS.Shift;
				  default:
				    return KEYMODIFIERS.None;		
				}//END SWITCH
			}
			set {
				// Same rule as Track_KeyBtn: a None modifier means panning needs only the mouse
				// button.
				IfSlideKeyDown=false;
			  switch(value)
				{
				  case KEYMODIFIERS.None:
						IfSlideKeyDown=true;
				    SlideKeyBtn=Keys.None;
				    break;
				  case KEYMODIFIERS.Alt:
				    SlideKeyBtn=Keys.Alt;
				    break;
				  case KEYMODIFIERS.Ctrl:
				    SlideKeyBtn=Keys.Control;
				    break;
				  case KEYMODIFIERS.Shift:
				    SlideKeyBtn=Keys.Shift;
				    break;
				  default:
						IfSlideKeyDown=true;
				    SlideKeyBtn=Keys.None;
				    break;
				}//END SWITCH
			}
		}//END SCENESLIDE KEY
		
		///<summary>
		///Scene Zoom Resolution
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify the resolution of zooming operation")]
		[DefaultValue(1000.0)]
		public float SceneZoom_Resolution {
			get {
				return ZoomRes;	
			}
			set {
				ZoomRes=value;
			}
		}//END SCENEZOOM RES
		
		///<summary>
		///Scene Slide Resolution
		///</summary>
		[Category("GLPanel Control")]
		[Description("Specify the resolution of sliding operation")]
		[DefaultValue(100.0)]
		public float SceneSlide_Resolution {
			get{
				return SlideRes;	
			}
			set {
				SlideRes=value;
			}
		}//END SCENESLIDE RES

		#endregion
		
		#region GeneralFunction
		
		///<summary>
		///Make This GL Panel Current EXT
		///</summary>
		unsafe public int MakeGLPanelCurrent() {
			if(m_hdc != null && m_hglrc != null) {
				Module1.wglMakeCurrent(m_hdc, m_hglrc);
				return 1;
			}//END IF
			
			return 0;
		}//END MAKEGLPANELCURRENT EXT  
		
		///<summary>
		///Make This GL Panel Not Current EXT
		///</summary>
		unsafe public void MakeGLPanelNotCurrent() {
			Module1.wglMakeCurrent(null, null);
		}//END MAKEGLPANELNOTCURRENT EXT

		///<summary>
		///Check If This GL Panel Is Current EXT
		///</summary>
		unsafe public int IfGLPanelCurrent() {
			HDC__* tmp_hdc=Module1.wglGetCurrentDC();
			HGLRC__* tmp_hglrc=Module1.wglGetCurrentContext();
			
			// Both the DC and the context must match the thread's current ones. Before
			// initialisation both are null, so this also returns 1 if nothing is current.
			if(m_hdc==tmp_hdc && m_hglrc==tmp_hglrc) {
				return 1;
			}//END if
			
			else return 0;
		}//END IFGLPANELCURRENT EXT		

		unsafe public int GLSwapBuffers() {
			HDC__* tmp_hdc=m_hdc;
			// Returns 0 when no DC exists yet, so callers can tell a swap was skipped.
			if(tmp_hdc==null) return 0;
			Module1.SwapBuffers(tmp_hdc);
			return 1;
		}//END GLSWAPBUFFERS EXT
	
		///<summary>
		///Reset Default Viewport EXT
		///</summary>
		unsafe public void Reset_Viewport() {
			// Camera calls are ignored unless both the default setting and the built-in viewport
			// are on. This applies to every viewport method below.
			if(IfDefaultSetting !=0 && IfDefaultViewport != 0) {
				Module1.ResetViewport(ViewPortControl);
			}//END IF
		}//END RESET_VIEWPORT EXT

		///<summary>
		///Sync Default Viewport EXT
		///</summary>
		unsafe public void Sync_Viewport(HKGLAPPanelControl _panel) {
			// Syncing with itself or with null is ignored. The camera state is copied from _panel
			// into this panel's viewport.
			if(this != _panel && IfDefaultSetting != 0 && IfDefaultViewport != 0 && _panel != null) {
				Module1.SyncViewport(this.ViewPortControl, _panel.ViewPortControl);
				this.Invalidate();
			}//END IF
		}//END SYNC_VIEWPORT EXT

		///<summary>
		///Default Viewport Look At
		///</summary>
		 unsafe public void Look_At(float _ex, float _ey, float _ez, float _lx, float _ly, float _lz, float _ux, float _uy, float _uz, bool _clear_track) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0) {
				Module1.LookAt(ViewPortControl, _ex, _ey, _ez, _lx, _ly, _lz, _ux, _uy, _uz, _clear_track);
			}//END IF
		}//END LOOK_AT

		 public void Look_At(float _ex, float _ey, float _ez, float _lx, float _ly, float _lz, float _ux, float _uy, float _uz) {
			// The convenience overload always clears the trackball state.
			this.Look_At(_ex, _ey, _ez, _lx, _ly, _lz, _ux, _uy, _uz, true);
		 }//END LOOK_AT
		 
		///<summary>
		///TrackBall Trackbal Matrix
		///</summary>
		unsafe public void TrackBall_Matrix(float *_m) {
			Module1.GetTrackBallRotation(ViewPortControl, _m);
		}
		///<summary>
		///TrackBall Trackbal Matrix
		///</summary>
		unsafe public float *TrackBall_Matrix() {
			return Module1.GetTrackBallRotation(ViewPortControl);
		}//END TRACKBALL_MATRIX


		///<summary>
		///Viewport Camera Position Get
		///</summary>
		unsafe public void Camera_Position(float *_p) {
			Module1.GetCameraPositionF(ViewPortControl, _p);
		}//END CAMERA_POSITION
		
		///<summary>
		///Viewport Camera XDir Get
		///</summary>
		unsafe public void Camera_XDir(float* _xdir) {
			Module1.GetRightAxisF(ViewPortControl, _xdir);
		}//END CAMERA XDIR

		///<summary>
		///Viewport Camera YDir Get
		///</summary>
		unsafe public void Camera_YDir(float* _ydir) {
			Module1.GetUpAxisF(ViewPortControl, _ydir);
		}//END CAMERA YDIR
		
		///<summary>
		///Viewport Camera ZDir Get
		///</summary>
		unsafe public void Camera_ZDir(float* _zdir) {
			Module1.GetBackwardAxisF(ViewPortControl, _zdir);
		}//END CAMERA ZDIR
		
		///<summary>
		///Viewport Camera Matrix
		///</summary>
		unsafe public void Camera_Matrix(float *_m) {
			Module1.GetCameraMatrix(ViewPortControl, _m);
		}
		///<summary>
		///Viewport Camera Matrix Get
		///</summary>
		unsafe public float * Camera_Matrix() {
			return Module1.GetCameraMatrix(ViewPortControl);
		}//END CAMERA MATROX
		
		
		///<summary>
		///Viewport ModelView Position Get
		///</summary>
		unsafe public void ModelView_Position(double * _p) {
			Module1.GetCameraPosition(ViewPortControl, _p);
		}//END MODEL POSITION
		
		///<summary>
		///Viewport ModelView XDir Get
		///</summary>
		unsafe public void ModelView_XDir(double * _xdir) {
			Module1.GetRightAxis(ViewPortControl, _xdir);
		}//END MODEL XDIR
		
		///<summary>
		///Viewport ModelView YDir Get
		///</summary>
		unsafe public void ModelView_YDir(double *_ydir) {
			Module1.GetUpAxis(ViewPortControl, _ydir);
		}//END MODEL YDIR

		///<summary>
		///Viewport ModelView ZDir Get
		///</summary>
		unsafe public void ModelView_ZDir(double *_zdir) {
			Module1.GetBackwardAxis(ViewPortControl, _zdir);
		}//END MODEL ZDIR
		
		///<summary>
		///Viewport ModelView Matrix
		///</summary>
		unsafe public void ModelView_Matrix(double *_m) {
			Module1.GetViewMatrixD(ViewPortControl, _m);
		}
		///<summary>
		///Viewport ModelView Matrix Get
		///</summary>
		unsafe public double * ModelView_Matrix() {
			return Module1.GetViewMatrixD(ViewPortControl);
		}//END MODEL MATROX
		
		
		///<summary>
		///Draw 2D Text at current matrix System
		///</summary>
		unsafe public void Draw_2D_Text(int _x, int _y, sbyte *fmt) {
			Color _color = m_Font2D_Type.Color;
			Draw_2D_Text(_x, _y, fmt, ref _color);
		}//END DRAW 2D TEXT
		
		///<summary>
		///Draw 2D Text with color parameter
		///</summary>
		unsafe public void Draw_2D_Text(int _x, int _y, sbyte *fmt, ref Color _color) {
			 Draw_2D_Text(_x, _y, fmt, _color.R, _color.G, _color.B, _color.A);
		}//END DRAW 2D TEXT WITH COLOR

		///<summary>
		///Draw 2D Text with color parameter
		///</summary>
		unsafe public void Draw_2D_Text(int _x, int _y, sbyte *fmt, byte _r, byte _g, byte _b, byte _a) {
			if(fmt != null && Module1.glIsList(base_2D_Font) != 0) {
				// Pushing LIST_BIT restores the caller's glListBase afterwards. LIGHTING_BIT
				// undoes the glDisable, so callers see no state change.
				Module1.glPushAttrib(GLConst.GL_LIST_BIT | GLConst.GL_LIGHTING_BIT | GLConst.GL_POLYGON_BIT);
					Module1.glDisable(GLConst.GL_LIGHTING);

					Module1.glColor4ub(_r, _g, _b, _a);
					Module1.glPushMatrix();
						Module1.glRasterPos2i(_x, _y);
						// The 2D font lists cover 96 glyphs starting at character code 32.
						// Subtracting 32 lets raw bytes index the lists directly. For example, 'A'
						// (65) calls list base_2D_Font+33. Bytes outside 32..127 fall outside the
						// built range.
						Module1.glListBase(base_2D_Font - 32);

						// Scan to the terminating zero byte. The count passed to glCallLists is
						// the string length, and an empty string draws nothing.
						sbyte *text_end=fmt;
						while(*text_end != 0) text_end++;
						
						Module1.glCallLists((int)(text_end-fmt), GLConst.GL_UNSIGNED_BYTE, fmt);
					Module1.glPopMatrix();
				Module1.glPopAttrib();
			}//END IF
		}//END DRAW 2D TEXT WITH COLOR
		
		///<summary>
		///Draw Orthographic 2D Text at window frame
		///</summary>
		unsafe public void Draw_Ortho_2D_Text(int _x, int _y, sbyte * fmt) {
			Color _color = m_Font2D_Type.Color;
			Draw_Ortho_2D_Text(_x, _y, fmt, ref _color);
		}//END DRAW 2D TEXT
		
		///<summary>
		///Draw 2D Text with color parameter
		///</summary>
		unsafe public void Draw_Ortho_2D_Text(int _x, int _y, sbyte * fmt, ref Color _color) {
			 Draw_Ortho_2D_Text(_x, _y, fmt, _color.R, _color.G, _color.B, _color.A);
		}//END DRAW 2D TEXT WITH COLOR

		unsafe public void Draw_Ortho_2D_Text(int _x, int _y, sbyte* fmt, byte _r, byte _g, byte _b, byte _a) {
			// Ortho text needs the built-in camera because Begin/EndOrthoView work on its embedded
			// camera. With the default viewport off, nothing is drawn.
			if(fmt!=null && Module1.glIsList(base_2D_Font) != 0 && IfDefaultSetting != 0 && IfDefaultViewport != 0) {
				Module1.BeginOrthoView(&ViewPortControl->camera);
					// Blending is disabled inside the ortho bracket, before the text is drawn.
					Module1.glDisable(GLConst.GL_BLEND);
					Draw_2D_Text(_x, _y, fmt, _r, _g, _b, _a);
				Module1.EndOrthoView(&ViewPortControl->camera);
			}//END IF
		}//END DRAW 2D TEXT WITH COLOR

		///<summary>
		///Draw 3D Text at the current matrix system
		///</summary>
		unsafe public void Draw_3D_Text(float _x, float _y, float _z, sbyte *fmt) {
			Color _color = m_Font3D_Type.Color;
			Draw_3D_Text(_x, _y, _z, fmt, ref _color);
		}

		///<summary>
		///Draw 3D Text with color parameter
		///</summary>
		unsafe public void Draw_3D_Text(float _x, float _y, float _z, sbyte *fmt, ref Color _color) {
			Draw_3D_Text(_x, _y, _z, fmt, _color.R, _color.G, _color.B, _color.A);
		}

		///<summary>
		///Draw 3D Text with color parameter
		///</summary>
		unsafe public void Draw_3D_Text(float _x, float _y, float _z, sbyte *fmt, byte _r, byte _g, byte _b, byte _a) {
			// m_gmf must also be allocated. Both it and the 3D lists are released together in
			// Kill3DFont.
			if(fmt != null && Module1.glIsList(base_3D_Font) != 0 && m_gmf != null) {
				Module1.glPushAttrib(GLConst.GL_LIST_BIT | GLConst.GL_LIGHTING_BIT | GLConst.GL_POLYGON_BIT);
					// Outline glyphs are geometry, so lighting and color-material are turned on.
					// glColor4ub then sets the material, and the pushed attributes revert both.
					Module1.glEnable(GLConst.GL_LIGHTING);
					Module1.glEnable(GLConst.GL_COLOR_MATERIAL);
					
					Module1.glColor4ub(_r, _g, _b, _a);
					Module1.glPushMatrix();
						Module1.glTranslatef(_x, _y, _z);
						// 3D outline lists span all 256 byte values, so no offset is applied,
						// unlike the 2D font's -32.
						Module1.glListBase(base_3D_Font);
						
						sbyte *text_end=fmt;
						while(*text_end != 0) text_end++;
						
						Module1.glCallLists((int)(text_end-fmt), GLConst.GL_UNSIGNED_BYTE, fmt);
					Module1.glPopMatrix();
				Module1.glPopAttrib();
			}//END IF
		}//END DRAW 3D TEXT
		
		#endregion
		
		#region EventFunction
	
		unsafe protected override void OnLoad(EventArgs e) {
			// The first frame is drawn only if GL initialisation succeeds. base.OnLoad is also
			// skipped on failure, so Load subscribers never run.
			if(this.InitialGL()) {
				if(IfDefaultSetting != 0) {
					ResizeGL();
					
					if(IfDrawFrame != 0) {
						DrawGLFrame();
					}//END IF
					if(IfDrawAxis != 0) {
						DrawGLAxis();
					}//END IF
					if(IfUse_2D_Font != 0 && IfDrawViewportTag != 0) {
						// The viewport's zero-terminated title is drawn as the tag label.
						Draw_Ortho_2D_Text(10, this.Height-15, Module1.GetViewportTitle(ViewPortControl));
					}//END IF
				}//END IF
			
				Module1.SwapBuffers(m_hdc);
				base.OnLoad (e);
			}//END IF
		}//END LOAD

		protected override void OnResize(EventArgs e) {
			if(IfDefaultSetting != 0) {
				ResizeGL();
			}//END IF
			 
			base.OnResize (e);
		}//END ONRESIZE

		unsafe protected override void OnPaint(PaintEventArgs e) {
			// The context is made current on every paint, because other panels may have taken it.
			Module1.wglMakeCurrent(m_hdc, m_hglrc);
			if(IfDefaultSetting != 0) {
				// The identity reset comes before the camera transform, so each frame starts from
				// the view matrix alone.
				Module1.glClear(GLConst.GL_COLOR_BUFFER_BIT|GLConst.GL_DEPTH_BUFFER_BIT);
				Module1.glLoadIdentity();
				if(IfDefaultViewport != 0) {
					Module1.ApplyViewTransform(ViewPortControl);
				}//END IF
				if(IfDrawFrame != 0) {
					DrawGLFrame();
				}//END IF
				
				if(IfDrawAxis != 0) {
					DrawGLAxis();
				}//END IF

				if(IfUse_2D_Font != 0 && IfDrawViewportTag != 0) {
					// Same tag text as OnLoad, but placed 5 pixels from the left instead of 10. Y
					// is Height-15, so the tag sits near one vertical edge of the window.
					Draw_Ortho_2D_Text(5, this.Height-15, Module1.GetViewportTitle(ViewPortControl));
				}//END IF
			}//END IF
						
			// Base painting runs before the swap, so Paint subscribers can add GL drawing to the
			// same frame.
			base.OnPaint (e);
			Module1.SwapBuffers(m_hdc);
		}//END PAINT
		
		unsafe protected override void OnKeyDown(KeyEventArgs e) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0) {
				if(IfViewportCtrl != 0) {
					// Modifiers must match exactly. With Keys.None as the setting, any keypress
					// without modifiers also sets the flag, which matches the always-true default
					// for None.
					if(e.Modifiers==TrackKeyBtn) {
						IfTrackKeyDown=true;
					}//END IF
					if(e.Modifiers==SlideKeyBtn) {
						IfSlideKeyDown=true;
					}//END IF
				}//END VIEWPORTCONTROL
				
				// Letter keys jump to preset directions only when Viewport_Change is enabled. It
				// is off by default.
				if(IfViewportChange != 0)
				{
					switch(e.KeyValue) {
						case 'B':
							Module1.SetViewDirection(ViewPortControl, 4);
							this.Invalidate();
							break;
						case 'F':
							Module1.SetViewDirection(ViewPortControl, 5);
							this.Invalidate();
							break;
						case 'L':
							Module1.SetViewDirection(ViewPortControl, 2);
							this.Invalidate();
							break;
						case 'T':
							Module1.SetViewDirection(ViewPortControl, 3);
							this.Invalidate();
							break;
						case 'U':
							Module1.SetViewDirection(ViewPortControl, 0);
							this.Invalidate();
							break;
						case 'V':
							Module1.SetViewDirection(ViewPortControl, 6);
							this.Invalidate();
							break;
						case 'R':
							Module1.SetViewDirection(ViewPortControl, 1);
							this.Invalidate();
							break;
					}//END SWITCH
				}//END VIEPORTCHANGE
			}//END IF
			
			base.OnKeyDown (e);
		}//END ONKEYDOWN
		
		unsafe protected override void OnKeyUp(KeyEventArgs e) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0 && IfViewportCtrl != 0) {
				// This acts only once every modifier is up. With Alt and Shift held, releasing one
				// of them keeps both drags alive.
				if(e.Modifiers == 0) {
					// When the modifier is None, its "key down" flag must stay true permanently.
					// Clearing it here would disable mouse-only rotation until the property is set
					// again.
					if(TrackKeyBtn != Keys.None){
						IfTrackKeyDown=false;
						*((byte*)(ViewPortControl)+432)=0;
					}//END IF
					// Same rule for panning: a None slide modifier keeps IfSlideKeyDown true.
					if(SlideKeyBtn != Keys.None){
						IfSlideKeyDown=false;
						Module1.EndPan(ViewPortControl);
					}//END IF
				}//END IF
			}//END IF
			
			base.OnKeyUp (e);
		}//END KEY UP
		
		unsafe protected override void OnMouseDown(MouseEventArgs e) {
			Focus();
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0 && IfViewportCtrl != 0) {
				if(e.Button==TrackMouseBtn) {
					IfTrackMouseDown=true;
				}//END IF 
				if(e.Button==SlideMouseBtn) {
					IfSlideMouseDown=true;
				}//END IF

				// A gesture starts only when both its mouse button and its modifier are down.
				// Tracking is checked first, so with the default settings (both buttons Middle,
				// track key Alt, slide key None) Middle+Alt rotates and a plain Middle drag pans.
				if(IfTrackMouseDown && IfTrackKeyDown) {
					Module1.BeginTrackBallDrag(ViewPortControl, e.X, e.Y);
				}//END IF
				else if(IfSlideMouseDown && IfSlideKeyDown) {
					Module1.BeginPan(ViewPortControl, e.X, e.Y);
				}//END IF
			}//END IF
			
			base.OnMouseDown (e);
		}//END MOUSE DOWN

		unsafe protected override void OnMouseMove(MouseEventArgs e) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0 && IfViewportCtrl != 0) {
				HKViewport *vpctrl=ViewPortControl;								
				// The byte at offset 432 of the viewport is read as the "trackball drag active"
				// flag. Only BeginTrackBallDrag and the key-up handler change it here, and it
				// takes priority over panning.
				if(*((byte*)(vpctrl)+432) != 0) {
					Module1.MoveTrackBall(ViewPortControl, e.X, e.Y);
					this.Invalidate();
				}//END IF
				else if(*((byte*)(vpctrl)+433) != 0) {
					// SlideRes is passed with every move, so changing it mid-drag takes effect
					// immediately.
					Module1.PanCamera(ViewPortControl, e.X, e.Y, SlideRes);
					this.Invalidate();
				}//END IF
			}//END IF
			
			base.OnMouseMove (e);
		}

		unsafe protected override void OnMouseUp(MouseEventArgs e) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0 && IfViewportCtrl != 0) {
				if(e.Button==TrackMouseBtn) {
					IfTrackMouseDown=false;
					// EndTrackBallDrag receives the release position. Releasing either bound
					// button ends that gesture even if it never started.
					Module1.EndTrackBallDrag(ViewPortControl, e.X, e.Y);
				}//END IF 
				if(e.Button==SlideMouseBtn) {
					IfSlideMouseDown=false;
					Module1.EndPan(ViewPortControl);
				}//END IF
			}//END IF
			
			base.OnMouseUp (e);
		}//END MOUSEUP
		
		unsafe protected override void OnMouseWheel(MouseEventArgs e) {
			if(IfDefaultSetting != 0 && IfDefaultViewport != 0 && IfViewportCtrl != 0) {
				// The raw wheel delta and ZoomRes go to ZoomCamera. One notch is 120 in WinForms.
				Module1.ZoomCamera(ViewPortControl, e.Delta, ZoomRes);
				this.Invalidate();
			}//END IF
			
			base.OnMouseWheel (e);
		}//END OnMouseWheel
		
		#endregion

		#region CustomEventHandler
	
		[Browsable(true)]
		[Category("PropertyChanged")]
		[Description("Indicates that a Font2D_Type property has changed")]
		public event Font2DTypePropertyEventHandler Font2DTypePropertyChanged {
			// Add and remove lock the instance, keeping subscription changes atomic.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				tcFont2DTypeProperty += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				tcFont2DTypeProperty -= value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_Font2DTypePropertyChanged(System.Object sender, Font2DTypePropertyEventArgs e) {
			// The delegate is copied before invoking, so an unsubscribe between the null check and
			// the call cannot cause a null call.
			Font2DTypePropertyEventHandler invoker = tcFont2DTypeProperty;
			if(invoker != null) {
				invoker(sender, e);
			}//END IF
		}

		[Browsable(true)]
		[Category("PropertyChanged")]
		[Description("Indicates that a Font3D_Type property has changed")]
		public event Font2DTypePropertyEventHandler Font3DTypePropertyChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				tcFont3DTypeProperty += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				tcFont3DTypeProperty -= value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_Font3DTypePropertyChanged(System.Object sender, Font2DTypePropertyEventArgs e) {
			Font2DTypePropertyEventHandler invoker = tcFont3DTypeProperty;
			if(invoker != null) {
				invoker(sender, e);
			}//END IF
		}
		
		#endregion

	}//END CLASS

}//END NAMESPACE
