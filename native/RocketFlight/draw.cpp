// RocketFlight: plot colours, drawing onto a caller's HDC (under Mono the libgdiplus GpGraphics), and
// the clipboard through the Mono embedding API.
#include "rf.h"
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <algorithm>
#include <cmath>
#include <cstring>
#include <dlfcn.h>

extern "C" {
struct PointF { float X, Y; };
int GdipReleaseDC(void *g, void *hdc);
int GdipGetDC(void *g, void **hdc);
int GdipCreatePen1(unsigned argb, float width, int unit, void **pen);
int GdipDeletePen(void *pen);
int GdipDrawLines(void *g, void *pen, const PointF *pts, int count);
int GdipDrawLineI(void *g, void *pen, int x1, int y1, int x2, int y2);
int GdipSaveGraphics(void *g, unsigned *state);
int GdipRestoreGraphics(void *g, unsigned state);
int GdipSetClipRectI(void *g, int x, int y, int w, int h, int combineMode);
}

// The palette parrotGraph registers with TellColor ("Color [Red]", COLORREF 0x00BBGGRR), in order.
static std::vector<std::pair<std::string, unsigned>> palette;
static const unsigned kDefault[] = {0x000000, 0x0000FF, 0xE22B8A, 0x32CD9A, 0x008000, 0xFF0000, 0x1E69D2,
	0x238E6B, 0x800000, 0x2D52A0, 0x13458B, 0xFFFF00, 0x00FF7F, 0x0B86B8, 0x006400, 0x82004B, 0x5C5CCD,
	0x000080, 0xB469FF, 0xFF901E};

EXPORT void TellColor(const char *name, int colorRef)
{
	if (!name) return;
	for (auto &p : palette)
		if (p.first == name) { p.second = (unsigned)colorRef & 0xFFFFFF; return; }
	palette.push_back({name, (unsigned)colorRef & 0xFFFFFF});
}

EXPORT void TellColorRGB(const char *name, unsigned char r, unsigned char g, unsigned char b)
{
	TellColor(name, r | g << 8 | b << 16);
}

// Each data curve takes the palette entry after its position in the data list (the first, black, is
// left to the time axis), so a name always gets the same colour.
static int ColorIndex(Flight *f, const char *name)
{
	for (size_t k = 0; f && name && k < f->data.size(); k++)
		if (f->data[k]->name == name) return (int)k + 1;
	return 0;
}

unsigned PlotColor(Flight *f, const char *name)
{
	int k = ColorIndex(f, name);
	return palette.empty() ? kDefault[k % 20] : palette[k % palette.size()].second;
}

EXPORT void GetPlotColor(void *rf, const char *name, int *colorRef) { *colorRef = (int)PlotColor((Flight *)rf, name); }

// "" tells parrotGraph to use the COLORREF of GetPlotColor.
EXPORT const char *GetPlotColorPtr(void *rf, const char *name) { return ""; }

// The plain colour name ("Red" of "Color [Red]"), as a malloc'd string.
EXPORT char *GetPlotColorName(void *rf, const char *name)
{
	if (palette.empty()) return strdup("");
	std::string n = palette[ColorIndex((Flight *)rf, name) % palette.size()].first;
	if (n.rfind("Color [", 0) == 0 && n.back() == ']') n = n.substr(7, n.size() - 8);
	return strdup(n.c_str());
}

static unsigned Argb(int colorRef)
{
	unsigned c = (unsigned)colorRef;
	return 0xFF000000u | (c & 0xFF) << 16 | (c & 0xFF00) | (c >> 16 & 0xFF);
}

// Draws polylines on the GpGraphics behind hdc, clipped to (x, y, w, h): releases the HDC first, since
// libgdiplus refuses to draw on a graphics whose HDC is out, and takes it again afterwards.
static int Polylines(void *hdc, unsigned argb, int x, int y, int w, int h, const std::vector<std::vector<PointF>> &lines)
{
	if (!hdc) return 0;
	void *pen = nullptr, *dc = hdc;
	unsigned state = 0;
	int drawn = 0;
	GdipReleaseDC(hdc, hdc);
	GdipSaveGraphics(hdc, &state);
	GdipSetClipRectI(hdc, x, y, w, h, 1);
	GdipCreatePen1(argb, 1.0f, 0, &pen);
	for (auto &l : lines)
		if (l.size() > 1 && GdipDrawLines(hdc, pen, l.data(), (int)l.size()) == 0) drawn += (int)l.size();
	GdipDeletePen(pen);
	GdipRestoreGraphics(hdc, state);
	GdipGetDC(hdc, &dc);
	return drawn;
}

static float Px(float t, float tMin, float tMax, int x, int w)
{
	return std::clamp(x + (t - tMin) * w / (tMax - tMin), -1e6f, 1e6f);
}

EXPORT int DrawCurve(void *rf, const char *name, int start, int stop, float tMin, float tMax, float vMin, float vMax,
	int x, int y, int w, int h, void *hdc, int colorRef)
{
	Flight *f = (Flight *)rf;
	Vec *v = FindData(f, name);
	if (!v || tMax == tMin || vMax == vMin) return 0;
	int a, b;
	IndexRange(f, v, start, stop, a, b);
	std::vector<std::vector<PointF>> lines(1);
	for (int i = std::max(a - 1, 0); i <= std::min(b + 1, Rows(v) - 1); i++) {
		if (!Ok(v, i)) {
			if (!lines.back().empty()) lines.emplace_back();
			continue;
		}
		float py = std::clamp(y + h - (v->v[i] - vMin) * h / (vMax - vMin), -1e6f, 1e6f);
		lines.back().push_back({Px(v->set->time->v[i], tMin, tMax, x, w), py});
	}
	return Polylines(hdc, Argb(colorRef), x, y, w, h, lines);
}

// An event as a step line across its row: high while active, low while not; black or red by row.
EXPORT int DrawEvent(void *rf, const char *name, int start, int stop, float tMin, float tMax,
	int x, int y, int w, int h, void *hdc, int sparkCount)
{
	Flight *f = (Flight *)rf;
	Vec *v = FindEvent(f, name);
	if (!v || tMax == tMin) return 0;
	int a, b;
	IndexRange(f, v, start, stop, a, b);
	auto Y = [&](bool on) { return (float)(on ? y + 2 : y + h - 2); };
	std::vector<std::vector<PointF>> lines(1);
	bool last = false;
	float lastX = 0;
	auto close = [&]() { if (!lines.back().empty()) lines.back().push_back({lastX, Y(last)}), lines.emplace_back(); };
	for (int i = std::max(a - 1, 0); i <= std::min(b + 1, Rows(v) - 1); i++) {
		if (!Ok(v, i)) { close(); continue; }
		bool on = v->v[i] > 0.5f;
		float px = Px(v->set->time->v[i], tMin, tMax, x, w);
		auto &l = lines.back();
		if (l.empty()) l.push_back({px, Y(on)});
		else if (on != last) l.push_back({px, Y(last)}), l.push_back({px, Y(on)});
		last = on, lastX = px;
	}
	close();
	return Polylines(hdc, sparkCount % 2 ? 0xFFFF0000u : 0xFF000000u, x, y, w, h, lines);
}

// A line that a second identical call erases (the NOTXOR pen of the original). On a window graphics
// the X drawable behind libgdiplus's cairo surface is drawn with GXequiv; otherwise a plain line.
static bool XorLine(void *g, int colorRef, int x1, int y1, int x2, int y2)
{
	struct Head { int backend; void *ct; };   // the start of libgdiplus's GpGraphics
	auto sym = [](const char *n) { return dlsym(RTLD_DEFAULT, n); };
	auto target = (void *(*)(void *))sym("cairo_get_target");
	auto type = (int (*)(void *))sym("cairo_surface_get_type");
	auto display = (Display *(*)(void *))sym("cairo_xlib_surface_get_display");
	auto drawable = (Drawable(*)(void *))sym("cairo_xlib_surface_get_drawable");
	auto visual = (Visual *(*)(void *))sym("cairo_xlib_surface_get_visual");
	auto flush = (void (*)(void *))sym("cairo_surface_flush");
	auto dirty = (void (*)(void *))sym("cairo_surface_mark_dirty");
	Head *hd = (Head *)g;
	if (!target || !drawable || !visual || !flush || !dirty || hd->backend != 0 || !hd->ct) return false;
	void *s = target(hd->ct);
	if (!s || type(s) != 3) return false;   // CAIRO_SURFACE_TYPE_XLIB
	Display *d = display(s);
	Visual *vis = visual(s);
	if (!d || !vis) return false;
	auto chan = [](unsigned v, unsigned long m) { return m ? ((v * (m >> __builtin_ctzl(m)) / 255) << __builtin_ctzl(m)) & m : 0; };
	unsigned c = (unsigned)colorRef;
	flush(s);
	GC gc = XCreateGC(d, drawable(s), 0, nullptr);
	XSetFunction(d, gc, GXequiv);
	XSetForeground(d, gc, chan(c & 0xFF, vis->red_mask) | chan(c >> 8 & 0xFF, vis->green_mask) | chan(c >> 16 & 0xFF, vis->blue_mask));
	XDrawLine(d, drawable(s), gc, x1, y1, x2, y2);
	XFreeGC(d, gc);
	XFlush(d);
	dirty(s);
	return true;
}

EXPORT void DrawXLine(void *hdc, int colorRef, int x1, int y1, int x2, int y2)
{
	if (!hdc || XorLine(hdc, colorRef, x1, y1, x2, y2)) return;
	void *pen = nullptr, *dc = hdc;
	GdipReleaseDC(hdc, hdc);
	GdipCreatePen1(Argb(colorRef), 1.0f, 0, &pen);
	GdipDrawLineI(hdc, pen, x1, y1, x2, y2);
	GdipDeletePen(pen);
	GdipGetDC(hdc, &dc);
}

// The named curves as tab-separated text (time first) on the clipboard, through
// System.Windows.Forms.Clipboard.SetText run on the calling (UI) thread.
EXPORT int CopyClip(void *rf, const char *dataNames)
{
	auto sym = [](const char *n) { return dlsym(RTLD_DEFAULT, n); };
	auto rootDomain = (void *(*)())sym("mono_get_root_domain");
	auto loaded = (void *(*)(const char *))sym("mono_image_loaded");
	auto classFrom = (void *(*)(void *, const char *, const char *))sym("mono_class_from_name");
	auto method = (void *(*)(void *, const char *, int))sym("mono_class_get_method_from_name");
	auto newString = (void *(*)(void *, const char *))sym("mono_string_new");
	auto invoke = (void *(*)(void *, void *, void **, void **))sym("mono_runtime_invoke");
	if (!rf || !rootDomain || !loaded || !classFrom || !method || !newString || !invoke) return 0;
	// The caller is managed code, so this thread is attached already; mono_thread_attach here would leave
	// it in the runtime's unsafe state when the P/Invoke returns.
	void *dom = rootDomain();
	void *img = loaded("System.Windows.Forms");
	void *cls = img ? classFrom(img, "System.Windows.Forms", "Clipboard") : nullptr;
	void *set = cls ? method(cls, "SetText", 1) : nullptr;
	if (!set) return 0;
	std::string text = Table((Flight *)rf, dataNames, "", '\t');
	void *args[1] = {newString(dom, text.c_str())}, *exc = nullptr;
	invoke(set, nullptr, args, &exc);
	return exc ? 0 : 1;
}
