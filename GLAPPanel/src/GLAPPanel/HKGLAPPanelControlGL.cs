using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GLAPPanel {
	public unsafe partial class HKGLAPPanelControl {
		// OPENGL AND WIN32 CONSTANTS USED BY THIS PART
		private static class GLInit {
			public const uint PFD_DOUBLEBUFFER = 0x00000001;
			public const uint PFD_DRAW_TO_WINDOW = 0x00000004;
			public const uint PFD_SUPPORT_OPENGL = 0x00000020;
			public const uint MB_OK_ICONEXCLAMATION = 0x00000030;
			public const uint GL_LIGHT0 = 0x4000;
			public const uint GL_AMBIENT = 0x1200;
			public const uint GL_DIFFUSE = 0x1201;
			public const uint GL_SPECULAR = 0x1202;
			public const uint GL_POSITION = 0x1203;
			public const uint GL_SHININESS = 0x1601;
			public const uint GL_FRONT_AND_BACK = 0x0408;
			public const uint GL_LIGHT_MODEL_TWO_SIDE = 0x0B52;
			public const uint GL_SMOOTH = 0x1D01;
			public const uint GL_DEPTH_TEST = 0x0B71;
			public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
			public const uint GL_NICEST = 0x1102;
			public const uint GL_MODELVIEW_MATRIX = 0x0BA6;
			public const uint GL_VIEWPORT = 0x0BA2;
			public const int CLEARTYPE_QUALITY = 5;
			public const int OUT_TT_PRECIS = 4;
		}

		/// <summary>
		/// Makes the GL context on this control's window from the pixel-format properties, sets the
		/// default GL state and builds both fonts. On failure it says why and returns false.
		/// </summary>
		unsafe protected bool InitialGL() {
			m_hwnd = (HWND__*)this.Handle.ToPointer();
			m_hdc = Module1.GetDC(m_hwnd);
			if(m_hdc == null) return GLError("Can't Create A GL Device Context.");

			tagPIXELFORMATDESCRIPTOR pfd = new tagPIXELFORMATDESCRIPTOR();
			pfd.nSize = (ushort)sizeof(tagPIXELFORMATDESCRIPTOR);
			pfd.nVersion = 1;
			pfd.dwFlags = GLInit.PFD_DRAW_TO_WINDOW | GLInit.PFD_SUPPORT_OPENGL | GLInit.PFD_DOUBLEBUFFER;
			pfd.cColorBits = m_Color_Bit;
			pfd.cAlphaBits = (byte)(m_Alpha_Buffer_Flag != 0 ? 8 : 0);
			pfd.cAccumBits = (byte)(m_Accum_Buffer_Flag != 0 ? 64 : 0);
			pfd.cDepthBits = m_Z_Buffer_Bit;
			pfd.cStencilBits = (byte)(m_Stencil_Buffer_Flag != 0 ? 8 : 0);
			pfd.cAuxBuffers = m_Aux_Buffer_Flag;

			int format = Module1.ChoosePixelFormat(m_hdc, &pfd);
			if(format == 0) return GLError("Can't Find A Suitable PixelFormat.");
			if(Module1.SetPixelFormat(m_hdc, format, &pfd) == 0) return GLError("Can't Set The PixelFormat.");
			m_hglrc = Module1.wglCreateContext(m_hdc);
			if(m_hglrc == null) return GLError("Can't Create A GL Rendering Context.");
			if(Module1.wglMakeCurrent(m_hdc, m_hglrc) == 0) return GLError("Can't Activate The GL Rendering Context.");

			SetGLClearColor(this.BackColor);
			Module1.glShadeModel(GLInit.GL_SMOOTH);
			Module1.glEnable(GLInit.GL_DEPTH_TEST);
			Module1.glHint(GLInit.GL_PERSPECTIVE_CORRECTION_HINT, GLInit.GL_NICEST);

			// One white light for the outline font, which Draw_3D_Text lights.
			float* light = stackalloc float[4];
			light[0] = 0.3f; light[1] = 0.3f; light[2] = 0.3f; light[3] = 1.0f;
			Module1.glLightfv(GLInit.GL_LIGHT0, GLInit.GL_AMBIENT, light);
			light[0] = 1.0f; light[1] = 1.0f; light[2] = 1.0f;
			Module1.glLightfv(GLInit.GL_LIGHT0, GLInit.GL_DIFFUSE, light);
			Module1.glLightfv(GLInit.GL_LIGHT0, GLInit.GL_SPECULAR, light);
			Module1.glMaterialfv(GLInit.GL_FRONT_AND_BACK, GLInit.GL_SPECULAR, light);
			Module1.glMateriali(GLInit.GL_FRONT_AND_BACK, GLInit.GL_SHININESS, 32);
			light[0] = 0.0f; light[1] = 0.0f; light[2] = 1.0f; light[3] = 0.0f;
			Module1.glLightfv(GLInit.GL_LIGHT0, GLInit.GL_POSITION, light);
			Module1.glLightModeli(GLInit.GL_LIGHT_MODEL_TWO_SIDE, 1);
			Module1.glEnable(GLInit.GL_LIGHT0);

			Build2DFont();
			Build3DFont();
			return true;
		}//END INITIALGL

		unsafe private bool GLError(string text) {
			IntPtr message = Marshal.StringToHGlobalAnsi(text);
			IntPtr caption = Marshal.StringToHGlobalAnsi("ERROR");
			Module1.MessageBox(null, (sbyte*)message, (sbyte*)caption, GLInit.MB_OK_ICONEXCLAMATION);
			Marshal.FreeHGlobal(message);
			Marshal.FreeHGlobal(caption);
			return false;
		}

		/// <summary>
		/// A GDI font for a font setting: face and size from its Font (points at 96 dpi), weight
		/// from Bold (or the Font's own style when Bold is DONTCARE), charset and pitch.
		/// </summary>
		unsafe private HFONT__* CreateGLFont(GARTETROFont2DType type) {
			Font font = type.Font;
			int weight = (int)type.Font_Bold();
			if(weight == 0 && font.Bold) weight = 700;
			IntPtr face = Marshal.StringToHGlobalAnsi(font.Name);
			HFONT__* hfont = Module1.CreateFontA(-(int)Math.Round(font.SizeInPoints * 96f / 72f), 0, 0, 0, weight,
				font.Italic ? 1u : 0u, font.Underline ? 1u : 0u, font.Strikeout ? 1u : 0u, type.Font_Charset(),
				GLInit.OUT_TT_PRECIS, 0, GLInit.CLEARTYPE_QUALITY, type.Font_Pitch(), (sbyte*)face);
			Marshal.FreeHGlobal(face);
			return hfont;
		}

		/// <summary>
		/// Rebuilds the 96 bitmap-font lists (characters 32 to 127) from Font2D_Type, or only drops
		/// them when the 2D font is off. Does nothing before the context exists.
		/// </summary>
		unsafe protected void Build2DFont() {
			if(m_hdc == null || m_hglrc == null) return;
			Module1.wglMakeCurrent(m_hdc, m_hglrc);
			if(base_2D_Font != 0) Kill2DFont();
			base_2D_Font = 0;
			if(IfUse_2D_Font == 0) return;

			base_2D_Font = Module1.glGenLists(96);
			HFONT__* font = CreateGLFont(m_Font2D_Type);
			void* old_font = Module1.SelectObject(m_hdc, font);
			Module1.wglUseFontBitmapsA(m_hdc, 32, 96, base_2D_Font);
			Module1.SelectObject(m_hdc, old_font);
			Module1.DeleteObject(font);
		}//END BUILD 2D FONT

		/// <summary>
		/// Rebuilds the 256 outline-font lists and their glyph metrics from Font3D_Type, extruded by
		/// Font3D_Extrution and drawn as Font3D_DrawMode, or only drops them when the 3D font is off.
		/// </summary>
		unsafe protected void Build3DFont() {
			if(m_hdc == null || m_hglrc == null) return;
			Module1.wglMakeCurrent(m_hdc, m_hglrc);
			if(base_3D_Font != 0) Kill3DFont();
			base_3D_Font = 0;
			if(IfUse_3D_Font == 0) return;

			base_3D_Font = Module1.glGenLists(256);
			m_gmf = (_GLYPHMETRICSFLOAT*)Module1.AllocateRaw((uint)(256 * sizeof(_GLYPHMETRICSFLOAT)));
			HFONT__* font = CreateGLFont(m_Font3D_Type);
			void* old_font = Module1.SelectObject(m_hdc, font);
			Module1.wglUseFontOutlinesA(m_hdc, 0, 256, base_3D_Font, 0.0f, m_Font3D_Extru, (int)m_Font3D_Draw, m_gmf);
			Module1.SelectObject(m_hdc, old_font);
			Module1.DeleteObject(font);
		}//END BUILD 3D FONT

		/// <summary>
		/// Draws the coordinate axis (X red, Y green, Z blue) at Draw_Axis_Pos: at the origin of the
		/// scene (Center), as a small triad in the lower-left corner that turns with the view
		/// (Corner), or both.
		/// </summary>
		unsafe protected void DrawGLAxis() {
			Module1.glPushAttrib(GLConst.GL_LIGHTING_BIT | GLConst.GL_LINE_BIT);
			Module1.glDisable(GLConst.GL_LIGHTING);
			Module1.glLineWidth(2.0f);
			if(DrawAxisPos != DRAWAXISPOS.Corner) {
				DrawAxisLines(5.0f);
			}//END IF
			if(DrawAxisPos != DRAWAXISPOS.Center) {
				float* m = stackalloc float[16];
				Module1.glGetFloatv(GLInit.GL_MODELVIEW_MATRIX, m);
				m[12] = 0.0f; m[13] = 0.0f; m[14] = 0.0f;
				Module1.BeginOrthoView(&ViewPortControl->camera);
					Module1.glDisable(GLConst.GL_BLEND);
					Module1.glTranslatef(40.0f, 40.0f, 0.0f);
					Module1.glScalef(25.0f, 25.0f, 0.1f);
					Module1.glMultMatrixf(m);
					DrawAxisLines(1.0f);
				Module1.EndOrthoView(&ViewPortControl->camera);
			}//END IF
			Module1.glPopAttrib();
		}//END DRAWGLAXIS

		private void DrawAxisLines(float length) {
			Module1.glBegin(GLConst.GL_LINES);
				Module1.glColor3ub(255, 0, 0);
				Module1.glVertex3f(0.0f, 0.0f, 0.0f); Module1.glVertex3f(length, 0.0f, 0.0f);
				Module1.glColor3ub(0, 192, 0);
				Module1.glVertex3f(0.0f, 0.0f, 0.0f); Module1.glVertex3f(0.0f, length, 0.0f);
				Module1.glColor3ub(0, 0, 255);
				Module1.glVertex3f(0.0f, 0.0f, 0.0f); Module1.glVertex3f(0.0f, 0.0f, length);
			Module1.glEnd();
		}

		/// <summary>
		/// Releases the GL context and font lists, then the viewport.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) components.Dispose();
			ReleaseGL();
			if(ViewPortControl != null) {
				Module1.delete(ViewPortControl);
				ViewPortControl = null;
			}//END IF
			base.Dispose(disposing);
		}//END DISPOSE
	}
}
