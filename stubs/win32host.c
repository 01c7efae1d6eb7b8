/*
 * Stand-in for the Windows host that GLAPPanel calls: the wgl* functions of OpenGL32.dll, the
 * GDI font and pixel-format calls and User32's GetDC/ReleaseDC/MessageBoxA, written on Xlib and
 * GLX. gl* themselves are Mesa's: this library is linked to libGL, so a Mono dllmap that points
 * OpenGL32.dll here finds them too. Under Mono a control's handle is its X window, so a device
 * context is that window; contexts are GLX contexts on this library's own display connection.
 * Fonts are X core fonts near the requested face, size and weight; an "outline" font is a plain
 * stand-in whose lists draw each glyph's bitmap at the list's origin and then move on by the
 * glyph's advance (one em is one unit).
 */
#include <GL/gl.h>
#include <GL/glx.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
	uint16_t nSize, nVersion;
	uint32_t dwFlags;
	uint8_t iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift;
	uint8_t cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits;
	uint8_t cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
	uint32_t dwLayerMask, dwVisibleMask, dwDamageMask;
} PIXELFORMATDESCRIPTOR;

typedef struct {
	float gmfBlackBoxX, gmfBlackBoxY, gmfptGlyphOriginX, gmfptGlyphOriginY, gmfCellIncX, gmfCellIncY;
} GLYPHMETRICSFLOAT;

typedef struct {
	int height, weight, italic, charset, pitch;
	char face[32];
} GdiFont;

#define PFD_DOUBLEBUFFER 1
#define MAX_WINDOWS 64

static Display *display;
static struct { Window window; PIXELFORMATDESCRIPTOR format; GdiFont *font; } windows[MAX_WINDOWS];

static Display *open_display(void)
{
	if (!display) display = XOpenDisplay(NULL);
	return display;
}

/* The record for a window (a device context), made on first use; -1 when the table is full. */
static int window_slot(void *dc)
{
	for (int i = 0; i < MAX_WINDOWS; i++)
		if (windows[i].window == (Window)dc) return i;
	for (int i = 0; i < MAX_WINDOWS; i++)
		if (!windows[i].window) { windows[i].window = (Window)dc; return i; }
	return -1;
}

static XVisualInfo *choose_visual(const PIXELFORMATDESCRIPTOR *pfd)
{
	int depth = pfd->cDepthBits > 24 ? 24 : pfd->cDepthBits, accum = pfd->cAccumBits ? 1 : 0;
	int attributes[] = { GLX_RGBA, GLX_RED_SIZE, 1, GLX_GREEN_SIZE, 1, GLX_BLUE_SIZE, 1,
		GLX_ALPHA_SIZE, pfd->cAlphaBits ? 1 : 0, GLX_DEPTH_SIZE, depth, GLX_STENCIL_SIZE, pfd->cStencilBits,
		GLX_ACCUM_RED_SIZE, accum, GLX_ACCUM_GREEN_SIZE, accum, GLX_ACCUM_BLUE_SIZE, accum,
		GLX_AUX_BUFFERS, pfd->cAuxBuffers, None, None };
	if (pfd->dwFlags & PFD_DOUBLEBUFFER) attributes[sizeof attributes / sizeof *attributes - 2] = GLX_DOUBLEBUFFER;
	if (!open_display()) return NULL;
	return glXChooseVisual(display, DefaultScreen(display), attributes);
}

void *GetDC(void *window) { return window; }

int ReleaseDC(void *window, void *dc) { return dc != NULL; }

int ChoosePixelFormat(void *dc, const PIXELFORMATDESCRIPTOR *pfd)
{
	XVisualInfo *visual = choose_visual(pfd);
	if (!visual) return 0;
	XFree(visual);
	return 1;
}

int SetPixelFormat(void *dc, int format, const PIXELFORMATDESCRIPTOR *pfd)
{
	int slot = window_slot(dc);
	if (slot < 0 || format != 1) return 0;
	windows[slot].format = *pfd;
	return 1;
}

void *wglCreateContext(void *dc)
{
	int slot = window_slot(dc);
	if (slot < 0 || !windows[slot].format.nSize) return NULL;
	XVisualInfo *visual = choose_visual(&windows[slot].format);
	if (!visual) return NULL;
	GLXContext context = glXCreateContext(display, visual, NULL, True);
	XFree(visual);
	return context;
}

int wglMakeCurrent(void *dc, void *context)
{
	if (!context) return display ? glXMakeCurrent(display, None, NULL) : 1;
	return glXMakeCurrent(display, (Window)dc, (GLXContext)context);
}

void *wglGetCurrentDC(void) { return (void *)glXGetCurrentDrawable(); }

void *wglGetCurrentContext(void) { return glXGetCurrentContext(); }

int wglDeleteContext(void *context)
{
	if (!context || !display) return 0;
	if (glXGetCurrentContext() == context) glXMakeCurrent(display, None, NULL);
	glXDestroyContext(display, (GLXContext)context);
	return 1;
}

int SwapBuffers(void *dc)
{
	int slot = window_slot(dc);
	if (!display || !dc || slot < 0 || !windows[slot].format.nSize) return 0;
	glXSwapBuffers(display, (Window)dc);
	return 1;
}

int MessageBoxA(void *owner, const char *text, const char *caption, unsigned type)
{
	fprintf(stderr, "%s: %s\n", caption ? caption : "", text ? text : "");
	return 1; /* IDOK */
}

void *CreateFontA(int height, int width, int escapement, int orientation, int weight, unsigned italic,
	unsigned underline, unsigned strikeOut, unsigned charSet, unsigned outputPrecision, unsigned clipPrecision,
	unsigned quality, unsigned pitchAndFamily, const char *faceName)
{
	GdiFont *font = calloc(1, sizeof *font);
	font->height = height < 0 ? -height : height ? height : 16;
	font->weight = weight;
	font->italic = italic != 0;
	font->charset = charSet;
	font->pitch = pitchAndFamily & 3;
	for (int i = 0; faceName && faceName[i] && i < 31; i++) font->face[i] = (char)tolower((unsigned char)faceName[i]);
	return font;
}

void *SelectObject(void *dc, void *object)
{
	int slot = window_slot(dc);
	if (slot < 0) return NULL;
	GdiFont *previous = windows[slot].font;
	windows[slot].font = object;
	return previous;
}

int DeleteObject(void *object)
{
	for (int i = 0; i < MAX_WINDOWS; i++)
		if (windows[i].font == object) windows[i].font = NULL;
	free(object);
	return object != NULL;
}

/*
 * The core font nearest to the font selected into dc: its face (Arial as helvetica, Times New
 * Roman as times, Courier New as courier), then helvetica, then any face; bold from weight 600;
 * among the sizes found, the one nearest the requested pixel height.
 */
static XFontStruct *load_font(void *dc)
{
	int slot = window_slot(dc);
	GdiFont *font = slot < 0 ? NULL : windows[slot].font;
	if (!font || !open_display()) return NULL;
	const char *face = strstr(font->face, "arial") ? "helvetica" : strstr(font->face, "times") ? "times"
		: strstr(font->face, "courier") ? "courier" : font->face;
	const char *faces[] = { face[0] ? face : "*", "helvetica", "*" };
	const char *registry = font->charset == 0xcc ? "iso8859-5" : font->charset == 0xa1 ? "iso8859-7" : "iso8859-1";
	for (int f = 0; f < 3; f++) {
		char pattern[160], best[256] = "";
		int count, distance = 1 << 30;
		snprintf(pattern, sizeof pattern, "-*-%s-%s-%s-normal--*-*-*-*-%s-*-%s", faces[f], font->weight >= 600 ? "bold" : "medium",
			font->italic ? "*" : "r", font->pitch == 1 ? "m" : "*", registry);
		char **names = XListFonts(display, pattern, 200, &count);
		for (int i = 0; i < count; i++) {
			int pixels = 0, field = 0;
			for (const char *c = names[i]; *c && field < 7; c++)
				if (*c == '-' && ++field == 7) pixels = atoi(c + 1);
			if (pixels > 0 && abs(pixels - font->height) < distance) {
				distance = abs(pixels - font->height);
				snprintf(best, sizeof best, "%s", names[i]);
			}
		}
		if (names) XFreeFontNames(names);
		if (best[0]) return XLoadQueryFont(display, best);
	}
	return XLoadQueryFont(display, "fixed");
}

int wglUseFontBitmapsA(void *dc, unsigned first, unsigned count, unsigned listBase)
{
	XFontStruct *font = load_font(dc);
	if (!font) return 0;
	glXUseXFont(font->fid, (int)first, (int)count, (int)listBase);
	XFreeFont(display, font);
	return 1;
}

int wglUseFontOutlinesA(void *dc, unsigned first, unsigned count, unsigned listBase, float deviation,
	float extrusion, int format, GLYPHMETRICSFLOAT *metrics)
{
	XFontStruct *font = load_font(dc);
	if (!font) return 0;
	float em = (float)(font->ascent + font->descent);
	Pixmap pixmap = XCreatePixmap(display, DefaultRootWindow(display), font->max_bounds.rbearing - font->min_bounds.lbearing + 1,
		font->max_bounds.ascent + font->max_bounds.descent + 1, 1);
	GC gc = XCreateGC(display, pixmap, 0, NULL);
	XSetFont(display, gc, font->fid);
	glPushClientAttrib(GL_CLIENT_PIXEL_STORE_BIT);
	glPixelStorei(GL_UNPACK_ALIGNMENT, 1);
	glPixelStorei(GL_UNPACK_LSB_FIRST, GL_FALSE);
	glPixelStorei(GL_UNPACK_ROW_LENGTH, 0);
	glPixelStorei(GL_UNPACK_SKIP_ROWS, 0);
	glPixelStorei(GL_UNPACK_SKIP_PIXELS, 0);
	for (unsigned i = 0; i < count; i++) {
		unsigned code = first + i;
		XCharStruct glyph = font->max_bounds;
		if (code < font->min_char_or_byte2 || code > font->max_char_or_byte2) memset(&glyph, 0, sizeof glyph);
		else if (font->per_char) glyph = font->per_char[code - font->min_char_or_byte2];
		int width = glyph.rbearing - glyph.lbearing, height = glyph.ascent + glyph.descent;
		unsigned char *bits = NULL;
		if (width > 0 && height > 0) {
			char text = (char)code;
			XSetForeground(display, gc, 0);
			XFillRectangle(display, pixmap, gc, 0, 0, width, height);
			XSetForeground(display, gc, 1);
			XDrawString(display, pixmap, gc, -glyph.lbearing, glyph.ascent, &text, 1);
			XImage *image = XGetImage(display, pixmap, 0, 0, width, height, 1, XYPixmap);
			int row = (width + 7) / 8;
			bits = calloc((size_t)row * height, 1);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					if (XGetPixel(image, x, y)) bits[(height - 1 - y) * row + x / 8] |= (unsigned char)(0x80 >> (x % 8));
			XDestroyImage(image);
		}
		glNewList(listBase + i, GL_COMPILE);
		glRasterPos3f(0.0f, 0.0f, 0.0f);
		glBitmap(width > 0 ? width : 0, height > 0 ? height : 0, (float)-glyph.lbearing, (float)glyph.descent, 0.0f, 0.0f, bits);
		glTranslatef(glyph.width / em, 0.0f, 0.0f);
		glEndList();
		free(bits);
		if (metrics) {
			metrics[i].gmfBlackBoxX = width / em;
			metrics[i].gmfBlackBoxY = height / em;
			metrics[i].gmfptGlyphOriginX = glyph.lbearing / em;
			metrics[i].gmfptGlyphOriginY = glyph.ascent / em;
			metrics[i].gmfCellIncX = glyph.width / em;
			metrics[i].gmfCellIncY = 0.0f;
		}
	}
	glPopClientAttrib();
	XFreeGC(display, gc);
	XFreePixmap(display, pixmap);
	XFreeFont(display, font);
	return 1;
}
