// RocketFlight: shared declarations of the flight-data engine (flight.cpp, draw.cpp, misc.cpp).
#pragma once
#include <cstdint>
#include <memory>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

struct Set;

// A named series: data (kind 0), event (kind 1, values 0/1) or a set's time base (kind 2).
struct Vec {
	std::string name;
	int kind = 0;
	std::vector<float> v;
	std::vector<char> off;   // discarded samples; a discarded time sample removes the whole row
	uint64_t bit = 0;        // event mask
	bool derived = false;    // recomputed by Analyze
	Set *set = nullptr;
};

// What one file brought: its rows, vectors and launch values.
struct Set {
	std::string prefix;      // "" for the first file, "<file> " for later ones
	Vec *time = nullptr;
	std::vector<Vec *> vecs;
	float padAlt = 0, padTemp = 0;
	bool userAlt = false, userTemp = false;
	std::vector<std::pair<std::string, double>> launch;
};

struct Flight {
	std::vector<std::unique_ptr<Vec>> all;
	std::vector<std::unique_ptr<Set>> sets;
	std::vector<Vec *> data, events;
	std::vector<std::pair<std::string, double>> launch;
};

extern const char *kTime;
bool Ok(const Vec *v, int i);
int Rows(const Vec *v);
Vec *FindData(Flight *f, const char *name);   // data or "Time (sec)"
Vec *FindEvent(Flight *f, const char *name);
void IndexRange(Flight *f, Vec *v, int start, int stop, int &a, int &b);
int LastAtOrBefore(const Vec *t, float at);
bool ValueAt(Vec *v, float at, float &out);
unsigned PlotColor(Flight *f, const char *name);
float BaroAlt(float atm);
float CompAlt(float atm, float deltaT);
std::string Table(Flight *f, const char *dataNames, const char *eventNames, char sep);
