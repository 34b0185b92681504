// RocketFlight: start-up helpers, INI settings and barometric altitude.
#include "rf.h"
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <cmath>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <strings.h>
#include <sys/stat.h>

static void *mainWindow;

EXPORT int InitializeRocketFlightDLL(void *hWnd)
{
	mainWindow = hWnd;
	return 1;
}

// __DATE__ ("Dec 13 2026") as "2026-12-13", which DateTime.Parse reads under every culture.
EXPORT const char *BuildDatePtr()
{
	static char date[32];
	if (!date[0]) {
		const char *m = "JanFebMarAprMayJunJulAugSepOctNovDec";
		int mon = (int)(strstr(m, std::string(__DATE__, 3).c_str()) - m) / 3 + 1;
		snprintf(date, sizeof date, "%s-%02d-%02d", __DATE__ + 7, mon, atoi(__DATE__ + 4));
	}
	return date;
}
EXPORT const char *BuildTimePtr() { return __TIME__; }
EXPORT char *BuildDate() { return strdup(BuildDatePtr()); }
EXPORT char *BuildTime() { return strdup(BuildTimePtr()); }

EXPORT int ConsoleAllocated()
{
	const char *e = getenv("ROCKETFLIGHT_DEBUG");
	return e && *e ? 1 : 0;
}

static int KeyDown(KeySym k1, KeySym k2)
{
	Display *d = XOpenDisplay(nullptr);
	if (!d) return 0;
	char keys[32];
	XQueryKeymap(d, keys);
	int down = 0;
	for (KeySym k : {k1, k2}) {
		KeyCode c = XKeysymToKeycode(d, k);
		if (c && (keys[c / 8] & (1 << (c % 8)))) down = 1;
	}
	XCloseDisplay(d);
	return down;
}
EXPORT int ShiftKeyStartup() { return KeyDown(XK_Shift_L, XK_Shift_R); }
EXPORT int CtrltKeyStartup() { return KeyDown(XK_Control_L, XK_Control_R); }

// INI files: a bare name (and the two-argument forms, "Altimeter.ini") live in the user's config folder.
static std::string IniPath(const char *file)
{
	if (!file || !*file) file = "Altimeter.ini";
	if (strchr(file, '/')) return file;
	const char *x = getenv("XDG_CONFIG_HOME"), *h = getenv("HOME");
	std::string dir = x && *x ? x : std::string(h ? h : ".") + "/.config";
	for (size_t p = 1; p != std::string::npos; p = dir.find('/', p + 1))
		mkdir(dir.substr(0, p).c_str(), 0755);
	mkdir(dir.c_str(), 0755);
	return dir + "/" + file;
}

static std::string Trim(const std::string &s)
{
	size_t a = s.find_first_not_of(" \t\r\n"), b = s.find_last_not_of(" \t\r\n");
	return a == std::string::npos ? "" : s.substr(a, b - a + 1);
}

// Finds [section] and key in the lines; sets secEnd to the line after the section's last entry.
static int IniFind(const std::vector<std::string> &lines, const char *sec, const char *key, int &secEnd)
{
	bool in = false;
	secEnd = -1;
	for (size_t i = 0; i < lines.size(); i++) {
		std::string t = Trim(lines[i]);
		if (t.size() > 1 && t[0] == '[' && t.back() == ']') {
			in = strcasecmp(Trim(t.substr(1, t.size() - 2)).c_str(), sec) == 0;
			if (in) secEnd = (int)i + 1;
			continue;
		}
		if (!in) continue;
		size_t eq = t.find('=');
		if (eq != std::string::npos && strcasecmp(Trim(t.substr(0, eq)).c_str(), key) == 0) return (int)i;
		if (!t.empty()) secEnd = (int)i + 1;
	}
	return -1;
}

static std::vector<std::string> IniRead(const std::string &path)
{
	std::vector<std::string> lines;
	std::ifstream in(path);
	for (std::string l; std::getline(in, l);) {
		if (!l.empty() && l.back() == '\r') l.pop_back();
		lines.push_back(l);
	}
	return lines;
}

static char *IniGet(const char *file, const char *sec, const char *key)
{
	auto lines = IniRead(IniPath(file));
	int end, i = IniFind(lines, sec ? sec : "", key ? key : "", end);
	if (i < 0) return strdup("");
	return strdup(Trim(lines[i].substr(lines[i].find('=') + 1)).c_str());
}

static void IniSet(const char *file, const char *sec, const char *key, const char *value)
{
	std::string path = IniPath(file);
	auto lines = IniRead(path);
	std::string entry = std::string(key) + "=" + (value ? value : "");
	int end, i = IniFind(lines, sec, key, end);
	if (i >= 0) lines[i] = entry;
	else if (end >= 0) lines.insert(lines.begin() + end, entry);
	else {
		lines.push_back(std::string("[") + sec + "]");
		lines.push_back(entry);
	}
	std::ofstream out(path, std::ios::trunc);
	for (auto &l : lines) out << l << "\n";
}

EXPORT char *GetINI(const char *sec, const char *key) { return IniGet(nullptr, sec, key); }
EXPORT char *GetINIFile(const char *file, const char *sec, const char *key) { return IniGet(file, sec, key); }
EXPORT char *GetINIString(const char *sec, const char *key) { return IniGet(nullptr, sec, key); }
EXPORT void FreeMessage(void *p) { free(p); }
EXPORT void SetINI(const char *sec, const char *key, const char *value) { IniSet(nullptr, sec, key, value); }
EXPORT void SetINIFile(const char *file, const char *sec, const char *key, const char *value) { IniSet(file, sec, key, value); }

// Barometric altitude (ft) of a pressure in atmospheres, as rocketFlight.BarometricAltitude.
float BaroAlt(float atm) { return (1 - (float)pow(atm, 0.190263)) * 288.15f / 0.00198122f; }

// As rocketFlight.CompensatedBarometricAltitude with deltaT the site's offset from the standard atmosphere.
float CompAlt(float atm, float deltaT)
{
	const float L = 0.0035639997f;
	float zi = BaroAlt(atm);
	return zi + (deltaT / L) * (float)log(1 + (L * zi / (519 - L * zi)));
}

EXPORT float BaroFt(float atm) { return BaroAlt(atm); }

// Temperature-compensated altitude, the offset taken from this pressure's own altitude and temperature (F).
EXPORT float BaroFtTemp(float atm, float temperature)
{
	return CompAlt(atm, temperature - (59 - BaroAlt(atm) * 0.0035639997f));
}
