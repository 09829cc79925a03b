/*
 * Win32 stand-in for Linux: the user32, gdi32 and opengl32 (wgl) calls that the library Wrap.dll
 * makes, and nothing more. It is not Windows; Wrap.dll.config maps those DLL names here under Mono.
 *   user32   GetDC: a libgdiplus Graphics on the control's X11 window serves as the device context.
 *   gdi32    ChoosePixelFormat, SetPixelFormat, SelectObject, DeleteObject, GetGlyphOutlineW,
 *            GetCharWidth32: fonts are the libgdiplus GpFont that Mono's Font.ToHfont() hands out,
 *            found with fontconfig and read with FreeType.
 *   opengl32 wglCreateContext, wglMakeCurrent, wglDeleteContext, wglSwapBuffers, wglGetCurrentDC,
 *            wglGetCurrentContext through GLX; wglUseFontBitmaps and wglUseFontOutlines build display
 *            lists from FreeType glyphs (outlines as flattened line loops). The gl* entry points
 *            resolve through libGL, which this library links.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <GL/gl.h>
#include <GL/glx.h>
#include <fontconfig/fontconfig.h>
#include <ft2build.h>
#include FT_FREETYPE_H
#include FT_OUTLINE_H
#include FT_BBOX_H

#define GDI_ERROR 0xFFFFFFFFu
#define GGO_METRICS 0
#define GGO_NATIVE 2
#define TT_POLYGON_TYPE 24
#define TT_PRIM_LINE 1
#define TT_PRIM_QSPLINE 2
#define CURVE_STEPS 8

/* libgdiplus */
int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipGetFamily(void *font, void **family);
int GdipGetFamilyName(void *family, uint16_t name[32], uint16_t language);
int GdipDeleteFontFamily(void *family);
int GdipGetFontStyle(void *font, int *style);
int GdipGetFontSize(void *font, float *size);
int GdipGetFontUnit(void *font, int *unit);

typedef struct { uint32_t blackBoxX, blackBoxY; int32_t x, y; int16_t cellIncX, cellIncY; } GLYPHMETRICS;
typedef struct { float blackBoxX, blackBoxY, x, y, cellIncX, cellIncY; } GLYPHMETRICSFLOAT;

typedef struct Face { char family[97]; int style; FT_Face face; struct Face *next; } Face;
typedef struct DC { void *graphics; Window window; void *hfont; FT_Face face; double pixels; struct DC *next; } DC;

static Display *display;
static FT_Library library;
static Face *faces;
static DC *dcs;
static DC *currentDC;

static DC *find_dc(void *hdc)
{
	DC *dc;
	for (dc = dcs; dc; dc = dc->next)
		if (dc->graphics == hdc)
			return dc;
	return NULL;
}

void *GetDC(void *hwnd)
{
	DC *dc;
	void *graphics = NULL;
	if (!display && !(display = XOpenDisplay(NULL)))
		return NULL;
	if (GdipCreateFromXDrawable_linux((Drawable)hwnd, display, &graphics) != 0)
		return NULL;
	dc = calloc(1, sizeof(DC));
	dc->graphics = graphics;
	dc->window = (Window)hwnd;
	dc->next = dcs;
	dcs = dc;
	return graphics;
}

int ChoosePixelFormat(void *hdc, const void *pfd) { return find_dc(hdc) ? 1 : 0; }

unsigned int SetPixelFormat(void *hdc, int format, const void *pfd) { return find_dc(hdc) ? 1 : 0; }

void *wglCreateContext(void *hdc)
{
	DC *dc = find_dc(hdc);
	XWindowAttributes attributes;
	XVisualInfo template, *visual;
	GLXContext context;
	int n;
	if (!dc || !XGetWindowAttributes(display, dc->window, &attributes))
		return NULL;
	template.visualid = XVisualIDFromVisual(attributes.visual);
	if (!(visual = XGetVisualInfo(display, VisualIDMask, &template, &n)))
		return NULL;
	context = glXCreateContext(display, visual, NULL, True);
	XFree(visual);
	return context;
}

int wglMakeCurrent(void *hdc, void *hglrc)
{
	DC *dc = find_dc(hdc);
	if (!display)
		return 0;
	if (!hdc || !hglrc) {
		currentDC = NULL;
		return glXMakeCurrent(display, None, NULL);
	}
	if (!dc || !glXMakeCurrent(display, dc->window, (GLXContext)hglrc))
		return 0;
	currentDC = dc;
	return 1;
}

int wglDeleteContext(void *hglrc)
{
	if (!display || !hglrc)
		return 0;
	if (glXGetCurrentContext() == (GLXContext)hglrc)
		wglMakeCurrent(NULL, NULL);
	glXDestroyContext(display, (GLXContext)hglrc);
	return 1;
}

unsigned int wglSwapBuffers(void *hdc)
{
	DC *dc = find_dc(hdc);
	if (!dc || !glXGetCurrentContext() || glXGetCurrentDrawable() != dc->window)
		return 0;
	glXSwapBuffers(display, dc->window);
	return 1;
}

void *wglGetCurrentDC(void) { return currentDC ? currentDC->graphics : NULL; }

void *wglGetCurrentContext(void) { return glXGetCurrentContext(); }

/* The font file that fontconfig gives for a family and a GDI+ style (bit 0 bold, bit 1 italic). */
static FT_Face open_face(const char *family, int style)
{
	Face *f;
	FcPattern *pattern, *match;
	FcResult result;
	FcChar8 *file;
	int index = 0;
	FT_Face face = NULL;
	for (f = faces; f; f = f->next)
		if (f->style == style && !strcmp(f->family, family))
			return f->face;
	if (!library && FT_Init_FreeType(&library))
		return NULL;
	pattern = FcPatternBuild(NULL, FC_FAMILY, FcTypeString, family,
		FC_WEIGHT, FcTypeInteger, (style & 1) ? FC_WEIGHT_BOLD : FC_WEIGHT_REGULAR,
		FC_SLANT, FcTypeInteger, (style & 2) ? FC_SLANT_ITALIC : FC_SLANT_ROMAN, NULL);
	FcConfigSubstitute(NULL, pattern, FcMatchPattern);
	FcDefaultSubstitute(pattern);
	match = FcFontMatch(NULL, pattern, &result);
	FcPatternDestroy(pattern);
	if (!match)
		return NULL;
	FcPatternGetInteger(match, FC_INDEX, 0, &index);
	if (FcPatternGetString(match, FC_FILE, 0, &file) == FcResultMatch && !FT_New_Face(library, (char *)file, index, &face)) {
		f = calloc(1, sizeof(Face));
		snprintf(f->family, sizeof(f->family), "%s", family);
		f->style = style;
		f->face = face;
		f->next = faces;
		faces = f;
	}
	FcPatternDestroy(match);
	return face;
}

/* Selects a GpFont: its family, style and em size in pixels (96 dpi) are read at once. A new DC has
   no font, so the NULL that the first selection returns selects none again when it is put back. */
void *SelectObject(void *hdc, void *hfont)
{
	static const double pixelsPerUnit[] = { 1, 1, 1, 96.0 / 72, 96, 96.0 / 300, 96 / 25.4 };
	DC *dc = find_dc(hdc);
	void *family, *previous;
	uint16_t name16[32];
	unsigned char name[97], *out = name;
	int style = 0, unit = 0, i;
	float size = 0;
	if (dc && !hfont) {
		previous = dc->hfont;
		dc->hfont = NULL;
		dc->face = NULL;
		return previous;
	}
	if (!dc || GdipGetFamily(hfont, &family) != 0)
		return NULL;
	memset(name16, 0, sizeof(name16));
	GdipGetFamilyName(family, name16, 0);
	GdipDeleteFontFamily(family);
	/* UTF-16 to UTF-8, for fontconfig */
	for (i = 0; i < 31 && name16[i]; i++) {
		unsigned int c = name16[i];
		if (c < 0x80) {
			*out++ = (unsigned char)c;
		} else if (c < 0x800) {
			*out++ = (unsigned char)(0xC0 | c >> 6);
			*out++ = (unsigned char)(0x80 | (c & 0x3F));
		} else {
			*out++ = (unsigned char)(0xE0 | c >> 12);
			*out++ = (unsigned char)(0x80 | (c >> 6 & 0x3F));
			*out++ = (unsigned char)(0x80 | (c & 0x3F));
		}
	}
	*out = 0;
	GdipGetFontStyle(hfont, &style);
	GdipGetFontSize(hfont, &size);
	GdipGetFontUnit(hfont, &unit);
	previous = dc->hfont;
	dc->hfont = hfont;
	dc->face = open_face((char *)name, style & 3);
	dc->pixels = size * pixelsPerUnit[unit >= 0 && unit <= 6 ? unit : 2];
	return previous;
}

/* Font.ToHfont() under Mono hands out the Font's own GpFont, which the Font frees: no copy to delete. */
int DeleteObject(void *object) { return object != NULL; }

static FT_Face load_char(DC *dc, unsigned int c, FT_Int32 flags)
{
	if (!dc || !dc->face || FT_Set_Char_Size(dc->face, 0, (FT_F26Dot6)(dc->pixels * 64), 72, 72) ||
		FT_Load_Char(dc->face, c, flags))
		return NULL;
	return dc->face;
}

/* Growing buffer of GGO_NATIVE records. */
typedef struct { unsigned char *data; size_t length, capacity, polygon; FT_Vector last; } Native;

static void put(Native *out, const void *p, size_t n)
{
	if (out->length + n > out->capacity) {
		out->capacity = (out->length + n) * 2;
		out->data = realloc(out->data, out->capacity);
	}
	memcpy(out->data + out->length, p, n);
	out->length += n;
}

static void put_point(Native *out, double x, double y)
{
	int32_t fixed[2] = { (int32_t)(x * 1024), (int32_t)(y * 1024) }; /* 26.6 to 16.16 */
	put(out, fixed, sizeof(fixed));
}

static void put_curve(Native *out, int type, int count)
{
	int16_t header[2] = { (int16_t)type, (int16_t)count };
	put(out, header, sizeof(header));
}

static void close_polygon(Native *out)
{
	if (out->length > out->polygon) {
		uint32_t size = (uint32_t)(out->length - out->polygon);
		memcpy(out->data + out->polygon, &size, 4);
	}
}

static int native_move(const FT_Vector *to, void *user)
{
	Native *out = user;
	uint32_t header[2] = { 0, TT_POLYGON_TYPE };
	close_polygon(out);
	out->polygon = out->length;
	put(out, header, sizeof(header));
	put_point(out, to->x, to->y);
	out->last = *to;
	return 0;
}

static int native_line(const FT_Vector *to, void *user)
{
	Native *out = user;
	put_curve(out, TT_PRIM_LINE, 1);
	put_point(out, to->x, to->y);
	out->last = *to;
	return 0;
}

static int native_conic(const FT_Vector *control, const FT_Vector *to, void *user)
{
	Native *out = user;
	put_curve(out, TT_PRIM_QSPLINE, 2);
	put_point(out, control->x, control->y);
	put_point(out, to->x, to->y);
	out->last = *to;
	return 0;
}

/* Point (and derivative) of the cubic p0 c1 c2 p3 at t, for one coordinate. */
static double cubic(double p0, double c1, double c2, double p3, double t, double *derivative)
{
	double s = 1 - t;
	*derivative = 3 * (s * s * (c1 - p0) + 2 * s * t * (c2 - c1) + t * t * (p3 - c2));
	return s * s * s * p0 + 3 * s * s * t * c1 + 3 * s * t * t * c2 + t * t * t * p3;
}

/* A cubic goes out as four quadratic splines, each matching its piece at both ends. */
static int native_cubic(const FT_Vector *c1, const FT_Vector *c2, const FT_Vector *to, void *user)
{
	Native *out = user;
	const FT_Vector p0 = out->last;
	const double h = 0.25;
	int k;
	for (k = 0; k < 4; k++) {
		double dx0, dy0, dx1, dy1;
		double x0 = cubic(p0.x, c1->x, c2->x, to->x, k * h, &dx0), y0 = cubic(p0.y, c1->y, c2->y, to->y, k * h, &dy0);
		double x1 = cubic(p0.x, c1->x, c2->x, to->x, (k + 1) * h, &dx1), y1 = cubic(p0.y, c1->y, c2->y, to->y, (k + 1) * h, &dy1);
		put_curve(out, TT_PRIM_QSPLINE, 2);
		put_point(out, (2 * x0 + 2 * x1 + h * (dx0 - dx1)) / 4, (2 * y0 + 2 * y1 + h * (dy0 - dy1)) / 4);
		put_point(out, x1, y1);
	}
	out->last = *to;
	return 0;
}

static const FT_Outline_Funcs nativeFuncs = { native_move, native_line, native_conic, native_cubic, 0, 0 };

/* Reverses each contour but keeps its first (on-curve) point first, as FT_Outline_Decompose needs. */
static void reverse_contours(FT_Outline *outline)
{
	int contour, first = 0;
	for (contour = 0; contour < outline->n_contours; contour++) {
		int i = first + 1, j = outline->contours[contour];
		for (; i < j; i++, j--) {
			FT_Vector point = outline->points[i];
			char tag = outline->tags[i];
			outline->points[i] = outline->points[j];
			outline->tags[i] = outline->tags[j];
			outline->points[j] = point;
			outline->tags[j] = tag;
		}
		first = outline->contours[contour] + 1;
	}
}

#define FLOOR(x) ((x) & -64)
#define CEIL(x) (((x) + 63) & -64)

unsigned int GetGlyphOutlineW(void *hdc, unsigned int c, unsigned int format, GLYPHMETRICS *metrics,
	unsigned int size, void *buffer, const void *matrix)
{
	FT_Face face = load_char(find_dc(hdc), c, FT_LOAD_NO_HINTING | FT_LOAD_NO_BITMAP);
	FT_Outline *outline;
	FT_BBox box;
	Native out;
	if (!face)
		return GDI_ERROR;
	outline = &face->glyph->outline;
	memset(metrics, 0, sizeof(GLYPHMETRICS));
	if (outline->n_points > 0) {
		FT_Outline_Get_BBox(outline, &box);
		metrics->blackBoxX = (uint32_t)((CEIL(box.xMax) - FLOOR(box.xMin)) >> 6);
		metrics->blackBoxY = (uint32_t)((CEIL(box.yMax) - FLOOR(box.yMin)) >> 6);
		metrics->x = (int32_t)(FLOOR(box.xMin) >> 6);
		metrics->y = (int32_t)(CEIL(box.yMax) >> 6);
	}
	metrics->cellIncX = (int16_t)((face->glyph->advance.x + 32) >> 6);
	if ((format & 0xF) == GGO_METRICS)
		return 1;
	if ((format & 0xF) != GGO_NATIVE)
		return GDI_ERROR;
	/* GDI hands out TrueType orientation: outer contours clockwise. */
	if (FT_Outline_Get_Orientation(outline) == FT_ORIENTATION_POSTSCRIPT)
		reverse_contours(outline);
	memset(&out, 0, sizeof(out));
	FT_Outline_Decompose(outline, &nativeFuncs, &out);
	close_polygon(&out);
	if (size != 0) {
		if (size < out.length) {
			free(out.data);
			return GDI_ERROR;
		}
		memcpy(buffer, out.data, out.length);
	}
	free(out.data);
	return (unsigned int)out.length;
}

int GetCharWidth32(void *hdc, uint16_t first, uint16_t last, int *widths)
{
	unsigned int c;
	for (c = first; c <= last; c++) {
		FT_Face face = load_char(find_dc(hdc), c, FT_LOAD_TARGET_MONO);
		if (!face)
			return 0;
		widths[c - first] = (int)((face->glyph->advance.x + 32) >> 6);
	}
	return 1;
}

int wglUseFontBitmaps(void *hdc, int first, int count, unsigned int listBase)
{
	DC *dc = find_dc(hdc);
	GLint alignment;
	int i;
	glGetIntegerv(GL_UNPACK_ALIGNMENT, &alignment);
	glPixelStorei(GL_UNPACK_ALIGNMENT, 1);
	for (i = 0; i < count; i++) {
		FT_Face face = load_char(dc, (unsigned int)(first + i), FT_LOAD_RENDER | FT_LOAD_TARGET_MONO);
		FT_Bitmap *bitmap;
		unsigned int rowBytes, row;
		unsigned char *bits;
		if (!face)
			break;
		/* glBitmap takes rows bottom up; FreeType gives them top down. */
		bitmap = &face->glyph->bitmap;
		rowBytes = (bitmap->width + 7) / 8;
		bits = calloc(bitmap->rows * rowBytes + 1, 1);
		for (row = 0; row < bitmap->rows; row++)
			memcpy(bits + (bitmap->rows - 1 - row) * rowBytes, bitmap->buffer + row * bitmap->pitch, rowBytes);
		glNewList(listBase + i, GL_COMPILE);
		glBitmap(bitmap->width, bitmap->rows, (GLfloat)-face->glyph->bitmap_left,
			(GLfloat)((int)bitmap->rows - face->glyph->bitmap_top), (GLfloat)((face->glyph->advance.x + 32) >> 6), 0, bits);
		glEndList();
		free(bits);
	}
	glPixelStorei(GL_UNPACK_ALIGNMENT, alignment);
	return i == count;
}

/* Flattened outline as line loops, in em units. */
typedef struct { double em; FT_Vector last; int open; } Lines;

static void line_vertex(Lines *lines, double x, double y)
{
	glVertex2d(x / lines->em, y / lines->em);
}

static int lines_move(const FT_Vector *to, void *user)
{
	Lines *lines = user;
	if (lines->open)
		glEnd();
	glBegin(GL_LINE_LOOP);
	lines->open = 1;
	line_vertex(lines, to->x, to->y);
	lines->last = *to;
	return 0;
}

static int lines_line(const FT_Vector *to, void *user)
{
	Lines *lines = user;
	line_vertex(lines, to->x, to->y);
	lines->last = *to;
	return 0;
}

static int lines_conic(const FT_Vector *control, const FT_Vector *to, void *user)
{
	Lines *lines = user;
	int k;
	for (k = 1; k <= CURVE_STEPS; k++) {
		double t = (double)k / CURVE_STEPS, s = 1 - t;
		line_vertex(lines, s * s * lines->last.x + 2 * s * t * control->x + t * t * to->x,
			s * s * lines->last.y + 2 * s * t * control->y + t * t * to->y);
	}
	lines->last = *to;
	return 0;
}

static int lines_cubic(const FT_Vector *c1, const FT_Vector *c2, const FT_Vector *to, void *user)
{
	Lines *lines = user;
	double d;
	int k;
	for (k = 1; k <= CURVE_STEPS; k++) {
		double t = (double)k / CURVE_STEPS;
		line_vertex(lines, cubic(lines->last.x, c1->x, c2->x, to->x, t, &d), cubic(lines->last.y, c1->y, c2->y, to->y, t, &d));
	}
	lines->last = *to;
	return 0;
}

static const FT_Outline_Funcs lineFuncs = { lines_move, lines_line, lines_conic, lines_cubic, 0, 0 };

int wglUseFontOutlines(void *hdc, int first, int count, unsigned int listBase, float deviation, float extrusion,
	int format, GLYPHMETRICSFLOAT *metrics)
{
	DC *dc = find_dc(hdc);
	int i;
	if (!dc || !dc->face)
		return 0;
	for (i = 0; i < count; i++) {
		FT_Face face = dc->face;
		Lines lines = { face->units_per_EM, { 0, 0 }, 0 };
		FT_BBox box = { 0, 0, 0, 0 };
		double advance;
		if (FT_Load_Char(face, (FT_ULong)(first + i), FT_LOAD_NO_SCALE))
			return 0;
		advance = face->glyph->advance.x / lines.em;
		glNewList(listBase + i, GL_COMPILE);
		FT_Outline_Decompose(&face->glyph->outline, &lineFuncs, &lines);
		if (lines.open)
			glEnd();
		glTranslated(advance, 0, 0);
		glEndList();
		if (metrics) {
			if (face->glyph->outline.n_points > 0)
				FT_Outline_Get_BBox(&face->glyph->outline, &box);
			metrics[i].blackBoxX = (float)((box.xMax - box.xMin) / lines.em);
			metrics[i].blackBoxY = (float)((box.yMax - box.yMin) / lines.em);
			metrics[i].x = (float)(box.xMin / lines.em);
			metrics[i].y = (float)(box.yMax / lines.em);
			metrics[i].cellIncX = (float)advance;
			metrics[i].cellIncY = 0;
		}
	}
	return 1;
}
