// RocketFlight: the flight-data engine. Loads flight files, derives altitude, velocity, events and the
// launch summary (formulas of rocketFlight.cs), and answers parrotGraph's queries.
#include "rf.h"
#include <algorithm>
#include <charconv>
#include <cmath>
#include <cstring>
#include <fstream>
#include <map>

const char *kTime = "Time (sec)";
static const char *kPadAlt = "Average PreLaunch Altitude (ft)", *kPadTemp = "Ambient PreLaunch Temp (degF)";
static const char *kAxial = "Axial Accel (Gs)", *kTemp = "Temperature (F)", *kPres = "Pressure (Atm)";
static const char *kBaro = "Baro Altitude (Ft)", *kComp = "Temp Compensated Altitude (Ft)";
static const char *kVel = "Accel Velocity (Ft/s)", *kAlt = "Accel Altitude (Ft)";
static const float kLapse = 0.0035639997f;

int Rows(const Vec *v) { return v ? (int)v->v.size() : 0; }

bool Ok(const Vec *v, int i)
{
	return v && i >= 0 && i < Rows(v) && !v->set->time->off[i] && !v->off[i] && std::isfinite(v->v[i]);
}

static Flight *F(void *rf) { return (Flight *)rf; }

Vec *FindData(Flight *f, const char *name)
{
	if (!f || !name) return nullptr;
	if (!strcmp(name, kTime)) return f->sets.empty() ? nullptr : f->sets[0]->time;
	for (Vec *v : f->data) if (v->name == name) return v;
	return nullptr;
}

Vec *FindEvent(Flight *f, const char *name)
{
	if (!f || !name) return nullptr;
	for (Vec *v : f->events) if (v->name == name) return v;
	return nullptr;
}

static Vec *FindIn(Set *s, const char *name)
{
	for (Vec *v : s->vecs) if (v->name == s->prefix + name) return v;
	return nullptr;
}

int LastAtOrBefore(const Vec *t, float at)
{
	if (!t) return -1;
	return (int)(std::upper_bound(t->v.begin(), t->v.end(), at) - t->v.begin()) - 1;
}

// Value at a time: interpolated for data, the state at or before it for events.
bool ValueAt(Vec *v, float at, float &out)
{
	if (!v) return false;
	Vec *t = v->set->time;
	int i = LastAtOrBefore(t, at), n = Rows(t);
	if (i < 0 || at > t->v[n - 1]) return false;
	if (v->kind == 1) {
		if (!Ok(v, i)) return false;
		out = v->v[i] > 0.5f ? 1.0f : 0.0f;
		return true;
	}
	bool a = Ok(v, i), b = Ok(v, i + 1) && t->v[i + 1] > t->v[i];
	if (a && b) out = v->v[i] + (v->v[i + 1] - v->v[i]) * (at - t->v[i]) / (t->v[i + 1] - t->v[i]);
	else if (a || b) out = v->v[a ? i : i + 1];
	else return false;
	return true;
}

// The caller's index range (rows of the first file) as rows of v's own file.
void IndexRange(Flight *f, Vec *v, int start, int stop, int &a, int &b)
{
	a = 0, b = -1;
	if (!v || f->sets.empty()) return;
	Vec *pt = f->sets[0]->time;
	int n0 = Rows(pt);
	start = std::clamp(start, 0, n0 - 1), stop = std::clamp(stop, 0, n0 - 1);
	if (start > stop) std::swap(start, stop);
	if (v->set == f->sets[0].get()) { a = start, b = stop; return; }
	a = std::max(0, LastAtOrBefore(v->set->time, pt->v[start]));
	b = LastAtOrBefore(v->set->time, pt->v[stop]);
}

static void Range(Vec *v, int a, int b, float &mn, float &mx)
{
	bool any = false;
	for (int i = a; i <= b; i++)
		if (Ok(v, i)) {
			if (!any || v->v[i] < mn) mn = v->v[i];
			if (!any || v->v[i] > mx) mx = v->v[i];
			any = true;
		}
	if (!any) mn = mx = 0;
}

// ---------------------------------------------------------------- analysis

// Liftoff as rocketFlight.IsLiftoff: axial > 2 g, cancelled by a reading under 2 g within 0.1 s of the
// last pre-launch sample. Pre-launch pressure and temperature are averaged.
static void Analyze(Set *s)
{
	Vec *t = s->time, *ax = FindIn(s, kAxial), *tp = FindIn(s, kTemp), *pr = FindIn(s, kPres);
	int n = Rows(t), lift = -1, first = -1;
	double sumP = 0, sumT = 0;
	int nP = 0, nT = 0;
	auto pre = [&](int i) {
		if (Ok(pr, i)) sumP += pr->v[i], nP++;
		if (Ok(tp, i)) sumT += tp->v[i], nT++;
	};
	if (ax) {
		bool have = false;
		float liftT = 0;
		for (int i = 0; i < n; i++) {
			if (!Ok(ax, i)) continue;
			float a = ax->v[i], tt = t->v[i];
			if (have) {
				if (tt - liftT >= 0.1f) break;
				if (a < 2) have = false, liftT = 0, lift = -1;
				continue;
			}
			if (a > 2) have = true, lift = i;
			else pre(i), liftT = tt;
		}
	} else if (pr) {
		for (int i = 0; i < n && lift < 0; i++) {
			if (!Ok(pr, i)) continue;
			if (first < 0) first = i;
			if (BaroAlt(pr->v[i]) - BaroAlt(pr->v[first]) > 50) lift = i;
			else pre(i);
		}
	}
	for (int i = 0; i < n && !nP && pr; i++) if (Ok(pr, i)) sumP = pr->v[i], nP = 1;
	for (int i = 0; i < n && !nT && tp; i++) if (Ok(tp, i)) sumT = tp->v[i], nT = 1;
	float padAtm = nP ? (float)(sumP / nP) : NAN;
	if (!s->userAlt) s->padAlt = BaroAlt(padAtm);
	if (!s->userTemp) s->padTemp = nT ? (float)(sumT / nT) : NAN;
	float dT = tp ? s->padTemp - (59 - s->padAlt * kLapse) : 0;
	float baroPad = BaroAlt(padAtm), compPad = CompAlt(padAtm, dT);

	Vec *baro = FindIn(s, kBaro), *comp = FindIn(s, kComp), *vel = FindIn(s, kVel), *alt = FindIn(s, kAlt);
	if (baro && baro->derived)
		for (int i = 0; i < n; i++) baro->v[i] = Ok(pr, i) ? BaroAlt(pr->v[i]) - baroPad : NAN;
	if (comp && comp->derived)
		for (int i = 0; i < n; i++) comp->v[i] = Ok(pr, i) ? CompAlt(pr->v[i], dT) - compPad : NAN;
	if (vel && alt && vel->derived) {
		// Trapezoid steps of rocketFlight: dv = mean g * 32.15 * dt, dh = (v + dv/2) * dt.
		float v = 0, h = 0, lastT = 0, lastA = 0;
		bool started = false;
		for (int i = 0; i < n; i++) {
			bool ok = Ok(ax, i);
			if (ok && lift >= 0 && i > lift && started) {
				float dt = t->v[i] - lastT, dv = ((ax->v[i] + lastA) / 2) * 32.15f * dt;
				h += (v + dv / 2) * dt;
				v += dv;
			}
			if (ok && lift >= 0 && i >= lift) started = true, lastT = t->v[i], lastA = ax->v[i];
			vel->v[i] = ok ? v : NAN;
			alt->v[i] = ok ? h : NAN;
		}
	}
	Vec *apoSrc = comp ? comp : baro ? baro : alt;
	int apo = -1;
	for (int i = std::max(lift, 0); apoSrc && i < n; i++)
		if (Ok(apoSrc, i) && (apo < 0 || apoSrc->v[i] > apoSrc->v[apo])) apo = i;
	Vec *evLift = FindIn(s, "Liftoff"), *evApo = FindIn(s, "Apogee");
	for (int i = 0; i < n; i++) {
		if (evLift && evLift->derived) evLift->v[i] = lift >= 0 && i >= lift;
		if (evApo && evApo->derived) evApo->v[i] = apo >= 0 && i >= apo;
	}

	auto &L = s->launch;
	L.clear();
	std::string p = s->prefix;
	if (pr) L.push_back({p + kPadAlt, s->padAlt});
	if (tp) L.push_back({p + kPadTemp, s->padTemp});
	if (pr) L.push_back({p + "Average PreLaunch Pressure (Atm)", padAtm});
	if (lift >= 0) L.push_back({p + "Liftoff Time (sec)", t->v[lift]}), L.push_back({p + "Liftoff (line)", lift});
	if (apo >= 0) L.push_back({p + "Apogee Time (sec)", t->v[apo]}), L.push_back({p + "Apogee (line)", apo});
	for (Vec *v : s->vecs) {
		if (v->kind != 0 || L.size() > 290) continue;
		float mn, mx;
		Range(v, 0, n - 1, mn, mx);
		L.push_back({v->name + " - MAX", mx});
		L.push_back({v->name + " - MIN", mn});
	}
}

static void AnalyzeAll(Flight *f)
{
	f->launch.clear();
	for (auto &s : f->sets) {
		Analyze(s.get());
		for (auto &l : s->launch)
			if (f->launch.size() < 300) f->launch.push_back(l);
	}
}

// ---------------------------------------------------------------- loading

static bool Num(const std::string &s, float &out)
{
	const char *b = s.data(), *e = b + s.size();
	if (b < e && *b == '+') b++;
	double d;
	auto r = std::from_chars(b, e, d);
	if (b == e || r.ec != std::errc() || r.ptr != e) return false;
	out = (float)d;
	return true;
}

// delim 0: tab, comma, semicolon or space, empty fields dropped; ' ': runs of blanks; else that character.
static std::vector<std::string> Split(const std::string &l, char delim)
{
	std::vector<std::string> out;
	std::string cur;
	auto sep = [&](char c) { return delim ? (delim == ' ' ? c == ' ' || c == '\t' : c == delim) : strchr("\t,; ", c) != nullptr; };
	for (size_t i = 0; i <= l.size(); i++) {
		if (i < l.size() && !sep(l[i])) { cur += l[i]; continue; }
		size_t a = cur.find_first_not_of(" \t\""), b = cur.find_last_not_of(" \t\"");
		cur = a == std::string::npos ? "" : cur.substr(a, b - a + 1);
		if (!cur.empty() || (delim && delim != ' ')) out.push_back(cur);
		cur.clear();
	}
	return out;
}

static Vec *Add(Flight *f, Set *s, std::string name, int kind, std::vector<float> vals, bool derived = false)
{
	std::string base = s->prefix + name;
	std::replace(base.begin(), base.end(), ',', ';');
	std::string nm = base;
	for (int k = 2; kind != 2 && (nm == kTime || FindData(f, nm.c_str()) || FindEvent(f, nm.c_str())); k++)
		nm = base + " " + std::to_string(k);
	f->all.push_back(std::make_unique<Vec>());
	Vec *v = f->all.back().get();
	v->name = nm, v->kind = kind, v->v = std::move(vals), v->derived = derived, v->set = s;
	v->off.assign(v->v.size(), 0);
	if (kind == 0) f->data.push_back(v);
	if (kind == 1) f->events.push_back(v), v->bit = 1ull << std::min<size_t>(31 + f->events.size(), 63);
	if (kind != 2) s->vecs.push_back(v);
	return v;
}

// One event per bit that is set anywhere in a status column.
static void StatusEvents(Flight *f, Set *s, const std::vector<float> &col)
{
	static const char *names[] = {"Liftoff Detect", "Burnout Detect", "Apogee Detect", "Apogee Fired", "Main Fired", "3rd Fired"};
	for (int b = 0; b < 31; b++) {
		std::vector<float> e(col.size());
		bool any = false;
		for (size_t i = 0; i < col.size(); i++) any |= (e[i] = col[i] >= 0 && ((long)col[i] >> b & 1)) > 0;
		if (any) Add(f, s, b < 6 ? names[b] : "Status Bit " + std::to_string(b), 1, e)->bit = 1ull << b;
	}
}

struct Field { int col; const char *name; float scale; };

static int Load(Flight *f, const char *path)
{
	std::ifstream in(path, std::ios::binary);
	if (!in) return 1;
	std::vector<std::string> lines;
	std::vector<char> numeric;
	bool tagged = false;
	for (std::string l; std::getline(in, l);) {
		size_t a = l.find_first_not_of(" \t\r"), b = l.find_last_not_of(" \t\r");
		if (a == std::string::npos) continue;
		l = l.substr(a, b - a + 1);
		if (l[0] == '#') continue;
		if (l[0] == '$') {
			size_t c = l.find(',');
			if (c == std::string::npos) continue;
			l = l.substr(c + 1), tagged = true;
		}
		auto tok = Split(l, 0);
		float x;
		bool num = !tok.empty();
		for (auto &t : tok) num = num && Num(t, x);
		lines.push_back(l), numeric.push_back(num);
	}
	int first = (int)(std::find(numeric.begin(), numeric.end(), 1) - numeric.begin());
	if (first == (int)lines.size()) return 1;

	// A text line just before the first numeric one is a header of names.
	std::vector<std::string> names;
	std::vector<std::vector<float>> rows;
	char delim = 0;
	if (first > 0 && !tagged) {
		const std::string &h = lines[first - 1];
		delim = h.find('\t') != std::string::npos ? '\t' : h.find(',') != std::string::npos ? ',' : h.find(';') != std::string::npos ? ';' : ' ';
		names = Split(h, delim);
		for (size_t i = first; i < lines.size() && names.size() > 1; i++) {
			if (!numeric[i]) continue;
			auto tok = Split(lines[i], delim);
			if (tok.size() != names.size()) continue;
			std::vector<float> r(tok.size(), NAN);
			for (size_t k = 0; k < tok.size(); k++) Num(tok[k], r[k]);
			rows.push_back(r);
		}
		if (rows.empty()) names.clear();
	}
	if (names.empty()) {
		std::map<size_t, int> count;
		for (size_t i = 0; i < lines.size(); i++) if (numeric[i]) count[Split(lines[i], 0).size()]++;
		size_t ncol = std::max_element(count.begin(), count.end(), [](auto &x, auto &y) { return x.second < y.second; })->first;
		for (size_t i = 0; i < lines.size(); i++) {
			if (!numeric[i]) continue;
			auto tok = Split(lines[i], 0);
			if (tok.size() != ncol) continue;
			std::vector<float> r(ncol);
			for (size_t k = 0; k < ncol; k++) Num(tok[k], r[k]);
			// The Parrot download ends with a terminator line whose fields 1-6 are all -1.
			if (ncol == 8 && std::count(r.begin() + 1, r.begin() + 7, -1.0f) == 6) continue;
			rows.push_back(r);
		}
	}
	size_t ncol = names.empty() ? rows.empty() ? 0 : rows[0].size() : names.size();
	int tcol = names.empty() ? (ncol > 1 ? 0 : -1) : -1;
	for (size_t k = 0; k < names.size() && tcol < 0; k++)
		if (strncasecmp(names[k].c_str(), "time", 4) == 0) tcol = (int)k;
	if (tcol >= 0)
		rows.erase(std::remove_if(rows.begin(), rows.end(), [&](auto &r) { return !std::isfinite(r[tcol]); }), rows.end());
	if (rows.empty()) return 1;

	auto col = [&](int c, float scale) {
		std::vector<float> v(rows.size());
		for (size_t i = 0; i < rows.size(); i++) v[i] = c < 0 ? (float)i : rows[i][c] / scale;
		return v;
	};
	f->sets.push_back(std::make_unique<Set>());
	Set *s = f->sets.back().get();
	if (f->sets.size() > 1) {
		std::string b = path, base = b.substr(b.find_last_of("/\\") + 1);
		s->prefix = base.substr(0, base.rfind('.')) + " ";
	}
	s->time = Add(f, s, kTime, 2, col(tcol, 1));

	static const Field parrot[] = {{1, kAxial, 100}, {2, "Lateral Accel (Gs)", 100}, {3, "Battery (V)", 100},
		{5, kTemp, 10}, {6, kPres, 10000}};
	static const Field sparrow[] = {{2, "Velocity (Ft/s)", 1}, {3, "Altitude (Ft)", 1}, {4, "Battery (V)", 1000},
		{6, kTemp, 10}, {7, kPres, 25000}, {8, "Volts Pyro Main (V)", 1000}, {9, "Volts Pyro Apogee (V)", 1000}};
	static const Field raven[] = {{1, kAxial, 100}, {2, "Lateral Accel (Gs)", 100}, {3, "Current (A)", 1000},
		{4, "Volts Pyro Apogee (V)", 1000}, {5, "Volts Pyro Main (V)", 1000}, {6, "Volts Pyro 3rd (V)", 1000},
		{7, "Volts Pyro 4th (V)", 1000}, {10, "Battery (V)", 1000}, {11, kPres, 25000}, {12, kTemp, 100},
		{14, "Axial Accel Filtered (Gs)", 100}, {15, "Lateral Accel Filtered (Gs)", 100}, {16, "Device Baro Altitude (Ft)", 1}};
	auto fields = [&](const Field *t, size_t n) { for (size_t k = 0; k < n; k++) Add(f, s, t[k].name, 0, col(t[k].col, t[k].scale)); };
	if (!names.empty()) {
		for (size_t k = 0; k < ncol; k++) {
			if ((int)k == tcol) continue;
			std::string nm = names[k].empty() ? "Column " + std::to_string(k + 1) : names[k];
			size_t ev = nm.rfind(" (event)");
			if (ev != std::string::npos && ev + 8 == nm.size()) Add(f, s, nm.substr(0, ev), 1, col((int)k, 1));
			else Add(f, s, nm, 0, col((int)k, 1));
		}
	} else if (ncol == 8) {
		fields(parrot, 5);
		StatusEvents(f, s, col(4, 1));
	} else if (ncol == 10) {
		fields(sparrow, 7);
		StatusEvents(f, s, col(5, 1));
	} else if (ncol >= 17) {
		fields(raven, 13);
	} else {
		for (size_t k = 1; k < ncol; k++) Add(f, s, "Column " + std::to_string(k + 1), 0, col((int)k, 1));
	}

	std::vector<float> none(rows.size(), NAN);
	bool pr = FindIn(s, kPres), ax = FindIn(s, kAxial);
	if (pr && !FindIn(s, kBaro)) Add(f, s, kBaro, 0, none, true);
	if (pr && FindIn(s, kTemp) && !FindIn(s, kComp)) Add(f, s, kComp, 0, none, true);
	if (ax && !FindIn(s, kVel) && !FindIn(s, kAlt)) Add(f, s, kVel, 0, none, true), Add(f, s, kAlt, 0, none, true);
	if ((ax || pr) && !FindIn(s, "Liftoff")) Add(f, s, "Liftoff", 1, none, true);
	if ((ax || pr) && !FindIn(s, "Apogee")) Add(f, s, "Apogee", 1, none, true);
	AnalyzeAll(f);
	return 0;
}

// ---------------------------------------------------------------- exports

EXPORT void *NewRocketFlight() { return new Flight(); }

// hWndText (the Raw tab's TextBox) is not written: under Mono native code cannot reach it, and
// parrotGraph fills a raw tab per file itself.
EXPORT int LoadDatafile(void *rf, const char *fileName, void *hWndText)
{
	return rf && fileName ? Load(F(rf), fileName) : 1;
}

EXPORT int GetFlightIndexRange(void *rf, int *start, int *stop)
{
	Flight *f = F(rf);
	int n = f && !f->sets.empty() ? Rows(f->sets[0]->time) : 0;
	*start = 0, *stop = n > 0 ? n - 1 : 0;
	return n;
}

static const char *NameAt(const std::vector<Vec *> &list, int i)
{
	return i >= 0 && i < (int)list.size() ? list[i]->name.c_str() : "";
}
EXPORT const char *GetLaunchDataNamePtr(void *rf, int i)
{
	Flight *f = F(rf);
	return f && i >= 0 && i < (int)f->launch.size() ? f->launch[i].first.c_str() : "";
}
EXPORT const char *GetFlightEventNamePtr(void *rf, int i) { return rf ? NameAt(F(rf)->events, i) : ""; }
EXPORT const char *GetFlightDataNamePtr(void *rf, int i) { return rf ? NameAt(F(rf)->data, i) : ""; }
EXPORT char *GetLaunchDataName(void *rf, int i) { return strdup(GetLaunchDataNamePtr(rf, i)); }
EXPORT char *GetFlightEventName(void *rf, int i) { return strdup(GetFlightEventNamePtr(rf, i)); }
EXPORT char *GetFlightDataName(void *rf, int i) { return strdup(GetFlightDataNamePtr(rf, i)); }

EXPORT double GetLaunchData(void *rf, const char *name)
{
	if (rf && name)
		for (auto &l : F(rf)->launch) if (l.first == name) return l.second;
	return NAN;
}

// Only the pad altitude and temperature can be set; everything derived from them is recomputed.
EXPORT void SetLaunchData(void *rf, const char *name, float value)
{
	Flight *f = F(rf);
	if (!f || !name) return;
	for (auto &s : f->sets) {
		if (s->prefix + kPadAlt == name) s->padAlt = value, s->userAlt = true;
		else if (s->prefix + kPadTemp == name) s->padTemp = value, s->userTemp = true;
	}
	AnalyzeAll(f);
}

EXPORT uint64_t GetFlightEventBit(void *rf, const char *name)
{
	Vec *v = FindEvent(F(rf), name);
	return v ? v->bit : 0;
}

EXPORT void *GetFlightData(void *rf, const char *name) { return FindData(F(rf), name); }
EXPORT void *GetFlightEventData(void *rf, const char *name) { return FindEvent(F(rf), name); }

EXPORT float GetFlightDataValue(void *rf, void *vec, int i)
{
	Vec *v = (Vec *)vec;
	return v && i >= 0 && i < Rows(v) ? (Ok(v, i) ? v->v[i] : NAN) : 0;
}
EXPORT float GetFlightEventDataValue(void *rf, void *vec, int i) { return GetFlightDataValue(rf, vec, i); }

EXPORT int GetFlightDataAt(void *rf, void *vec, float at, float *out)
{
	*out = 0;
	return ValueAt((Vec *)vec, at, *out) ? 1 : 0;
}
EXPORT int GetFlightEventAt(void *rf, void *vec, float at, float *out) { return GetFlightDataAt(rf, vec, at, out); }
EXPORT int GetFlightEventDataAt(void *rf, const char *name, float at, float *out)
{
	return GetFlightDataAt(rf, FindEvent(F(rf), name), at, out);
}

// False only past the end of the vector; a discarded sample gives NaN.
EXPORT int GetFlightDataPair(void *rf, void *vec, int i, float *t, float *value)
{
	Vec *v = (Vec *)vec;
	*t = 0, *value = 0;
	if (!v || i < 0 || i >= Rows(v)) return 0;
	*t = v->set->time->v[i];
	*value = Ok(v, i) ? v->v[i] : NAN;
	return 1;
}

EXPORT void GetFlightDataRange(void *rf, const char *name, float *mn, float *mx)
{
	Vec *v = FindData(F(rf), name);
	Range(v, 0, Rows(v) - 1, *mn, *mx);
}

EXPORT void GetFlightDataRangeIndex(void *rf, const char *name, float *mn, float *mx, int start, int stop)
{
	Vec *v = FindData(F(rf), name);
	int a = 0, b = -1;
	if (v) IndexRange(F(rf), v, start, stop, a, b);
	Range(v, a, b, *mn, *mx);
}

EXPORT int GetTimeIndex(void *rf, float at)
{
	Flight *f = F(rf);
	if (!f || f->sets.empty()) return -1;
	Vec *t = f->sets[0]->time;
	int i = LastAtOrBefore(t, at);
	return i < 0 || at > t->v.back() ? -1 : i;
}

// Widens [v1, v2] to "majors" labelled steps of 1, 2, 2.5 or 5 x 10^n starting at a multiple of the
// step; a range that already has that form is returned unchanged.
EXPORT void ScaleAxis(void *rf, float *v1, float *v2, int ticks, int majors)
{
	double lo = *v1, hi = *v2;
	if (majors <= 0) majors = 5;
	bool f1 = std::isfinite(lo) && fabs(lo) < 1e30, f2 = std::isfinite(hi) && fabs(hi) < 1e30;
	if (!f1 && !f2) lo = 0, hi = 1;
	else if (!f1 || !f2) lo = hi = f1 ? lo : hi;
	if (lo > hi) std::swap(lo, hi);
	if (hi - lo <= fabs(hi) * 1e-6) {
		double w = lo != 0 ? fabs(lo) * 0.05 : 0.5;
		lo -= w, hi += w;
	}
	// Tolerances cover the float rounding of an earlier result, so a scaled range comes back unchanged.
	const double nice[] = {1, 2, 2.5, 5}, mag = std::max(fabs(lo), fabs(hi)) * 1.2e-7;
	double raw = (hi - lo) / majors, p = pow(10, floor(log10(raw))), step = 0, base = 0;
	for (int k = 0; k < 40; k++) {
		double m = nice[k % 4] * p * pow(10, k / 4), eps = std::max(1e-3, mag / m);
		if (m < raw - eps * m || eps > 0.25) continue;
		step = m;
		base = floor(lo / step + eps) * step;
		if (base + majors * step >= hi - eps * step) break;
	}
	*v1 = (float)base;
	*v2 = (float)(base + majors * step);
}

EXPORT void SetPlotDataRange(void *rf, const char *name, float mn, float mx)
{
	// Plot ranges are kept by the caller (parrotGraph's dataLimits); nothing is stored here.
}

// Removes (discard) or keeps only (keep) the samples in [lo, hi]: rows by time for "Time (sec)", else
// that vector's samples by value. Row numbers do not change.
static void Cut(void *rf, const char *name, float lo, float hi, bool keep)
{
	Flight *f = F(rf);
	if (!f || !name) return;
	bool time = !strcmp(name, kTime);
	for (auto &s : f->sets) {
		Vec *v = time ? s->time : nullptr;
		if (!time) for (Vec *x : s->vecs) if (x->name == name) v = x;
		for (int i = 0; v && i < Rows(v); i++)
			if (Ok(v, i) && (v->v[i] >= lo && v->v[i] <= hi) != keep) v->off[i] = 1;
	}
	AnalyzeAll(f);
}
EXPORT void DiscardData(void *rf, const char *name, float lo, float hi) { Cut(rf, name, lo, hi, false); }
EXPORT void KeepData(void *rf, const char *name, float lo, float hi) { Cut(rf, name, lo, hi, true); }

// A table of the named data and events by the rows of the first file: time, then one column each.
std::string Table(Flight *f, const char *dataNames, const char *eventNames, char sep)
{
	if (!f || f->sets.empty()) return "";
	std::vector<Vec *> cols;
	std::string out = kTime;
	for (int ev = 0; ev < 2; ev++)
		for (auto &n : Split(ev ? (eventNames ? eventNames : "") : (dataNames ? dataNames : ""), ',')) {
			Vec *v = ev ? FindEvent(f, n.c_str()) : n == kTime ? nullptr : FindData(f, n.c_str());
			if (v) cols.push_back(v), out += sep + n + (ev ? " (event)" : "");
		}
	out += "\n";
	Vec *t = f->sets[0]->time;
	char buf[32];
	auto put = [&](float x) { out.append(buf, std::to_chars(buf, buf + sizeof buf, x).ptr); };
	for (int i = 0; i < Rows(t); i++) {
		if (!Ok(t, i)) continue;
		put(t->v[i]);
		for (Vec *v : cols) {
			float x;
			out += sep;
			if (v->set == t->set ? Ok(v, i) && ((x = v->v[i]), true) : ValueAt(v, t->v[i], x)) put(x);
		}
		out += "\n";
	}
	return out;
}

// A CSV with a header row that LoadDatafile reads back; every saveStyle writes the same table.
EXPORT int SaveData(void *rf, const char *dataNames, const char *eventNames, const char *fileName, int saveStyle)
{
	if (!rf || !fileName) return 0;
	std::ofstream out(fileName, std::ios::binary | std::ios::trunc);
	out << Table(F(rf), dataNames, eventNames, ',');
	return out.good() ? 1 : 0;
}
