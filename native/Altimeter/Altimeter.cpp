// Altimeter.dll for Linux: the serial driver of the altimeter dialogs. It opens the port, sends
// commands, downloads flights to files and hands every device line to the dialog's WndProc as
// message 0x401 (LParam = the line), on the UI thread through the Mono embedding API.
#include <dlfcn.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <termios.h>
#include <unistd.h>
#include <cerrno>
#include <charconv>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <deque>
#include <mutex>
#include <string>
#include <vector>

typedef void* P;
static struct {
	P (*root_domain)(); P (*attach)(P); void (*detach)(P); P (*image_loaded)(const char*);
	P (*class_from_name)(P, const char*, const char*); P (*method)(P, const char*, int);
	P (*invoke)(P, P, void**, P*); P (*type_object)(P, P); P (*class_type)(P); P (*method_object)(P, P, P);
	P (*array_new)(P, P, uintptr_t); P (*box)(P, P, void*); void* (*unbox)(P);
	P (*desc_new)(const char*, int); P (*desc_search)(P, P); P (*virtual_method)(P, P);
	uint32_t (*handle_new)(P, int); void (*handle_free)(uint32_t); P (*handle_target)(uint32_t);
	char* (*array_addr)(P, int, uintptr_t); void (*set_ref)(P, void*, P); P (*corlib)(); P (*object_class)(); P (*intptr_class)();
	P domain, fromHandle, beginInvoke, endInvoke, msgClass, waitOne, getWaitHandle, create, window, delegateType, wndProc;
} M;

struct Alt {
	std::string type;
	int fd = -1, wake[2] = {-1, -1};
	std::string error;
	intptr_t hwnd;
	P domain = nullptr;
	uint32_t wndProc = 0;
	pthread_t reader;
	std::mutex mu;
	bool closed = false, delivering = false, detached = false;
	uint32_t msgBox = 0;
	bool inWait = false, awaiting = false;
	int waitBank = 0, axis = 0;
	float firmware = 0;
	std::string pending, lastOnWait;
	bool capturing = false, dumping = false, deliverDump = false;
	FILE* dlFile = nullptr;
	int dlBank = 0, dlLines = 0, statusRow = 0;
	int status[6][29];
	std::deque<std::string> inject, held;
};

static std::vector<std::string> Fields(const std::string& s)
{
	std::vector<std::string> f;
	size_t i = 0;
	while ((i = s.find_first_not_of("\t, ", i)) != std::string::npos) {
		size_t e = s.find_first_of("\t, ", i);
		f.push_back(s.substr(i, e - i));
		i = e;
	}
	return f;
}

static bool Number(const std::string& s, double& v)
{
	return !s.empty() && std::from_chars(s.data(), s.data() + s.size(), v).ptr == s.data() + s.size();
}

// The characters of a UTF-8 string, each below 256 as one byte.
static std::string ToBytes(const char* s)
{
	std::string out;
	for (const unsigned char* p = (const unsigned char*)s; *p; ) {
		unsigned c = *p++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more) c &= 0x3F >> more;
		for (; more && (*p & 0xC0) == 0x80; more--) c = (c << 6) | (*p++ & 0x3F);
		if (c < 256) out += (char)c;
	}
	return out;
}

static std::string Path(const char* s)
{
	std::string p = s ? s : "";
	for (char& c : p) if (c == '\\') c = '/';
	return p;
}

// Writes bytes to the port; the caller holds a->mu.
static bool Send(Alt* a, const std::string& b)
{
	if (a->closed || a->fd < 0) return false;
	for (size_t n = 0; n < b.size(); ) {
		ssize_t w = write(a->fd, b.data() + n, b.size() - n);
		if (w < 0 && errno == EINTR) continue;
		if (w <= 0) return false;
		n += w;
	}
	a->inWait = false;
	return true;
}

// The reader is known to Mono only while it delivers: Mono neither waits for it at exit nor
// needs to suspend it while it waits for the port. It joins the domain of the dialog.
struct Attached {
	P thread;
	Attached(P domain) : thread(domain ? M.attach(domain) : nullptr) {}
	~Attached() { if (thread) M.detach(thread); }
};

static bool MonoReady()
{
#define L(f, n) *(void**)&M.f = dlsym(RTLD_DEFAULT, n)
	L(root_domain, "mono_get_root_domain"); L(attach, "mono_thread_attach"); L(detach, "mono_thread_detach");
	L(image_loaded, "mono_image_loaded"); L(class_from_name, "mono_class_from_name"); L(method, "mono_class_get_method_from_name");
	L(invoke, "mono_runtime_invoke"); L(type_object, "mono_type_get_object"); L(class_type, "mono_class_get_type");
	L(method_object, "mono_method_get_object"); L(array_new, "mono_array_new"); L(box, "mono_value_box"); L(unbox, "mono_object_unbox");
	L(desc_new, "mono_method_desc_new"); L(desc_search, "mono_method_desc_search_in_class"); L(virtual_method, "mono_object_get_virtual_method");
	L(handle_new, "mono_gchandle_new"); L(handle_free, "mono_gchandle_free"); L(handle_target, "mono_gchandle_get_target");
	L(array_addr, "mono_array_addr_with_size"); L(set_ref, "mono_gc_wbarrier_set_arrayref"); L(corlib, "mono_get_corlib");
	L(object_class, "mono_get_object_class"); L(intptr_class, "mono_get_intptr_class");
#undef L
	if (!M.root_domain || !M.set_ref || !(M.domain = M.root_domain())) return false;
	Attached t(M.domain);
	P swf = M.image_loaded("System.Windows.Forms"), corlib = M.corlib();
	if (!swf) return false;
	P control = M.class_from_name(swf, "System.Windows.Forms", "Control");
	M.window = M.class_from_name(swf, "System.Windows.Forms", "NativeWindow");
	M.delegateType = M.class_from_name(swf, "System.Windows.Forms", "XplatUIX11/WndProcDelegate");
	M.msgClass = M.class_from_name(swf, "System.Windows.Forms", "Msg");
	M.fromHandle = M.method(control, "FromHandle", 1);
	M.beginInvoke = M.method(control, "BeginInvoke", 2);
	M.endInvoke = M.method(control, "EndInvoke", 1);
	M.getWaitHandle = M.method(M.class_from_name(corlib, "System", "IAsyncResult"), "get_AsyncWaitHandle", 0);
	M.waitOne = M.desc_search(M.desc_new("System.Threading.WaitHandle:WaitOne(int)", 1), M.class_from_name(corlib, "System.Threading", "WaitHandle"));
	M.create = M.desc_search(M.desc_new("System.Delegate:CreateDelegate(System.Type,System.Reflection.MethodInfo)", 1), M.class_from_name(corlib, "System", "Delegate"));
	M.wndProc = M.window ? M.method(M.window, "WndProc", 4) : nullptr;
	return M.delegateType && M.msgClass && M.fromHandle && M.beginInvoke && M.endInvoke && M.getWaitHandle && M.waitOne && M.create && M.wndProc;
}

// The delegate to NativeWindow.WndProc in the dialog's domain; the caller is attached to it.
static uint32_t WndProcDelegate(P domain)
{
	void* args[2] = { M.type_object(domain, M.class_type(M.delegateType)), M.method_object(domain, M.wndProc, M.window) };
	P exc = nullptr, d = M.invoke(M.create, nullptr, args, &exc);
	return d && !exc ? M.handle_new(d, 0) : 0;
}

// Runs the dialog's WndProc(0x401, line) on its UI thread and returns m.Result. No lock is held
// while the UI thread runs; CloseAltimeter turns a queued delivery into WM_NULL.
static intptr_t Deliver(Alt* a, const std::string& line)
{
	if (!a->wndProc) return 0;
	P exc = nullptr;
	void* h[1] = { &a->hwnd };
	P control = M.invoke(M.fromHandle, nullptr, h, &exc);
	if (!control || exc) return 0;
	// WParam 0x414C54 marks the driver's lines: Mono's own WM_MOUSE_ENTER is also 0x401, with a stale LParam.
	intptr_t v[3] = { a->hwnd, 0x414C54, (intptr_t)line.c_str() };
	int msg = 0x401;
	P args = M.array_new(a->domain, M.object_class(), 4);
	P msgBox = M.box(a->domain, M.msgClass, &msg);
	P items[4] = { M.box(a->domain, M.intptr_class(), &v[0]), msgBox, M.box(a->domain, M.intptr_class(), &v[1]), M.box(a->domain, M.intptr_class(), &v[2]) };
	for (int i = 0; i < 4; i++) M.set_ref(args, M.array_addr(args, sizeof(P), i), items[i]);
	{
		std::lock_guard<std::mutex> g(a->mu);
		if (a->closed) return 0;
		a->msgBox = M.handle_new(msgBox, 1);
		a->delivering = true;
	}
	intptr_t result = 0;
	void* bargs[2] = { M.handle_target(a->wndProc), args };
	P ar = M.invoke(M.beginInvoke, control, bargs, &exc);
	P wait = ar && !exc ? M.invoke(M.virtual_method(ar, M.getWaitHandle), ar, nullptr, &exc) : nullptr;
	while (wait && !exc) {
		int ms = 50;
		void* wargs[1] = { &ms };
		P done = M.invoke(M.waitOne, wait, wargs, &exc);
		if (!exc && *(char*)M.unbox(done)) {
			void* eargs[1] = { ar };
			P r = M.invoke(M.endInvoke, control, eargs, &exc);
			if (r && !exc) result = *(intptr_t*)M.unbox(r);
			break;
		}
		std::lock_guard<std::mutex> g(a->mu);
		if (a->closed) break;
	}
	std::lock_guard<std::mutex> g(a->mu);
	M.handle_free(a->msgBox);
	a->msgBox = 0;
	a->delivering = false;
	return result;
}

// Ends a download; the caller holds a->mu.
static void EndCapture(Alt* a)
{
	if (a->dlFile) fclose(a->dlFile);
	a->dlFile = nullptr;
	a->capturing = a->dumping = false;
	a->held.clear();
}

// One line from the device: track its state, capture a download, then deliver it.
static void Handle(Alt* a, const std::string& line)
{
	std::vector<std::string> f = Fields(line);
	std::string extra;
	std::deque<std::string> out;
	bool deliver = true;
	double t;
	{
		std::lock_guard<std::mutex> g(a->mu);
		if (line.compare(0, 6, "#Axis ") == 0) a->axis = atoi(line.c_str() + 6);
		if (line.compare(0, 3, "#R ") == 0 && f.size() > 1 && Number(f[1], t)) a->firmware = (float)t;
		if (a->capturing) {
			deliver = false;
			// A Raven's lines before "#Begin" are held back too: a wait line still on its way
			// would read as a cancelled download.
			if (!a->dumping) {
				a->dumping = line == "#Begin";
				deliver = !a->dumping && a->deliverDump;
			}
			else if (line == "#End") {
				out.swap(a->held);
				EndCapture(a);
				extra = "DNLOAD:DONE";
			}
			else {
				// A Sparrow's dialog gets the lines once the whole flight is in the file.
				if (a->dlFile) fprintf(a->dlFile, "%s\n", line.c_str()), fflush(a->dlFile);
				if (a->deliverDump) a->held.push_back(line);
				if (a->dlBank == 0 && a->statusRow < 6 && f.size() > 1 && f[0] == "O") {
					for (size_t i = 1; i < f.size() && i <= 29; i++) a->status[a->statusRow][i - 1] = atoi(f[i].c_str());
					a->statusRow++;
				}
				if (++a->dlLines % 20 == 0 && !a->deliverDump && !f.empty()) extra = "DNLOAD:" + f[0];
			}
		}
		else if (f.size() >= 8 && f[0].find('.') != std::string::npos && Number(f[0], t)) {
			a->inWait = true;
			a->waitBank = atoi(f.back().c_str());
			if (!a->pending.empty() && Send(a, a->pending)) {
				a->lastOnWait = a->pending;
				a->awaiting = true;
			}
			a->pending.clear();
		}
		else
			a->inWait = a->awaiting = false;
	}
	if (deliver) out.push_back(line);
	for (std::string& l : out) {
		std::string s;
		for (unsigned char c : l) {
			if (c >= 0x80) s += (char)(0xC0 | c >> 6), c = 0x80 | (c & 0x3F);
			s += (char)c;
		}
		Deliver(a, s);
	}
	if (!extra.empty()) Deliver(a, extra);
}

static void* Reader(void* p)
{
	Alt* a = (Alt*)p;
	static bool ready = MonoReady();
	{
		Attached t(a->domain);
		a->wndProc = ready && a->domain ? WndProcDelegate(a->domain) : 0;
		Deliver(a, a->fd >= 0 ? "STATUS:connected.\r\n" : "ERROR:" + a->error);
	}
	std::string line;
	while (a->fd >= 0) {
		std::deque<std::string> inject;
		{
			std::lock_guard<std::mutex> g(a->mu);
			if (a->closed) break;
			inject.swap(a->inject);
		}
		if (!inject.empty()) {
			Attached t(a->domain);
			for (std::string& s : inject) Deliver(a, s);
		}
		pollfd pf[2] = { { a->fd, POLLIN, 0 }, { a->wake[0], POLLIN, 0 } };
		if (poll(pf, 2, 100) <= 0) continue;
		char b[4096];
		if (pf[1].revents) read(a->wake[0], b, sizeof b);
		if (!pf[0].revents) continue;
		ssize_t n = read(a->fd, b, sizeof b);
		if (n < 0 && (errno == EINTR || errno == EAGAIN)) continue;
		Attached t(a->domain);
		if (n <= 0) {
			Deliver(a, "ERROR:The connection to the altimeter was lost.");
			break;
		}
		for (ssize_t i = 0; i < n; i++) {
			if (b[i] != '\r' && b[i] != '\n') line += b[i];
			else if (!line.empty()) Handle(a, line), line.clear();
		}
	}
	std::lock_guard<std::mutex> g(a->mu);
	if (a->detached) {
		EndCapture(a);
		close(a->fd), close(a->wake[0]), close(a->wake[1]);
	}
	return nullptr;
}

extern "C" {

int* OpenAltimeter(const char* altType, const char* comPort, void* hWndLive, void* hWndStatus, void* hWndParent)
{
	Alt* a = new Alt;
	a->type = altType ? altType : "";
	a->hwnd = (intptr_t)hWndParent;
	P (*domainGet)() = (P (*)())dlsym(RTLD_DEFAULT, "mono_domain_get");
	a->domain = domainGet ? domainGet() : nullptr;
	std::string port = Path(comPort);
	for (auto& row : a->status) for (int& v : row) v = -1;
	a->fd = open(port.c_str(), O_RDWR | O_NOCTTY | O_NONBLOCK);
	termios tio;
	if (a->fd >= 0 && tcgetattr(a->fd, &tio) == 0) {
		fcntl(a->fd, F_SETFL, 0);
		cfmakeraw(&tio);
		cfsetspeed(&tio, B115200);
		tio.c_cflag |= CLOCAL | CREAD;
		tio.c_cc[VMIN] = 1;
		tio.c_cc[VTIME] = 0;
		tcsetattr(a->fd, TCSANOW, &tio);
		tcflush(a->fd, TCIFLUSH);
	}
	else {
		a->error = "Cannot open port " + port + ": " + strerror(errno);
		if (a->fd >= 0) close(a->fd);
		a->fd = -1;
	}
	pipe(a->wake);
	pthread_create(&a->reader, nullptr, Reader, a);
	return (int*)a;
}

int WriteCommand(int* alt, const char* cmd)
{
	Alt* a = (Alt*)alt;
	if (!a || !cmd) return 0;
	std::string bytes = ToBytes(cmd);
	// The Sparrow's "U<file>" uploads that firmware file: "U" followed by the file's bytes.
	if (a->type.find("Sparrow") != std::string::npos && bytes.size() > 1 && bytes[0] == 'U') {
		std::string file = Path(cmd + 1);
		FILE* fw = fopen(file.c_str(), "rb");
		bytes = "U";
		for (int c; fw && (c = fgetc(fw)) != EOF; ) bytes += (char)c;
		std::lock_guard<std::mutex> g(a->mu);
		a->inject.push_back(fw ? "STATUS:Firmware " + file + " sent (" + std::to_string(bytes.size() - 1) + " bytes).\r\n" : "ERROR:Cannot read " + file);
		if (!fw) return 0;
		fclose(fw);
	}
	std::lock_guard<std::mutex> g(a->mu);
	return Send(a, bytes);
}

int WriteCommandImmediate(int* alt, const char* cmd)
{
	return WriteCommand(alt, cmd);
}

int WriteCommandModifier(int* alt, const char* cmd, const char* modifier)
{
	return WriteCommand(alt, cmd) && WriteCommand(alt, modifier);
}

// Sends cmd once the device is streaming wait lines; a newer command replaces one still waiting.
int WriteCommandOnWait(int* alt, const char* cmd)
{
	Alt* a = (Alt*)alt;
	if (!a || !cmd) return 0;
	std::lock_guard<std::mutex> g(a->mu);
	if (a->closed || a->fd < 0) return 0;
	std::string bytes = ToBytes(cmd);
	if (a->awaiting && a->lastOnWait == bytes) return 1;
	a->pending = bytes;
	if (!a->inWait) return 1;
	a->lastOnWait = a->pending;
	a->awaiting = true;
	a->pending.clear();
	return Send(a, a->lastOnWait);
}

int InWaitMode(int* alt)
{
	return alt && ((Alt*)alt)->inWait;
}

int CurrentWaitBank(int* alt)
{
	return alt ? ((Alt*)alt)->waitBank : 0;
}

int AxisCount(int* alt)
{
	return alt ? ((Alt*)alt)->axis : 0;
}

float FirmwareVersion(int* alt)
{
	return alt ? ((Alt*)alt)->firmware : 0;
}

int GetFlightParameter(int* alt, int bank, int index)
{
	if (!alt || bank < 0 || bank > 5 || index < 0 || index > 28) return -1;
	return ((Alt*)alt)->status[bank][index];
}

int CanDoDirectDownload(int* alt)
{
	return alt && (((Alt*)alt)->type.find("Raven") != std::string::npos || ((Alt*)alt)->type.find("Sparrow") != std::string::npos);
}

// Sends bank + command; the device answers with "#Begin", the data lines and "#End". The lines in
// between go to fileName (appended for a Raven, whose dialog wrote a header first). A Raven's
// dialog gets DNLOAD:<time> progress instead of the lines, a Sparrow's the lines after "#End"; then DNLOAD:DONE.
int DownloadFlight(int* alt, int flightNum, const char* fileName, int maxLines, const char* command)
{
	Alt* a = (Alt*)alt;
	if (!a || !command) return 0;
	bool raven = a->type.find("Raven") != std::string::npos;
	std::string file = Path(fileName);
	std::lock_guard<std::mutex> g(a->mu);
	EndCapture(a);
	a->dlFile = fopen(file.c_str(), raven ? "a" : "w");
	if (!a->dlFile) a->inject.push_back("ERROR:Cannot write " + file);
	a->capturing = true;
	a->deliverDump = !raven;
	a->dlBank = flightNum;
	a->dlLines = a->statusRow = 0;
	if (flightNum == 0)
		for (auto& row : a->status) for (int& v : row) v = -1;
	if (Send(a, std::to_string(flightNum) + ToBytes(command))) return 1;
	EndCapture(a);
	return 0;
}

void AbortDownload(int* alt)
{
	Alt* a = (Alt*)alt;
	if (!a) return;
	std::lock_guard<std::mutex> g(a->mu);
	EndCapture(a);
	Send(a, "w");
}

// Delivers the lines of a saved file to the dialog as if the device had sent them.
void SimulateDownload(int* alt, const char* fileName)
{
	Alt* a = (Alt*)alt;
	FILE* f = a ? fopen(Path(fileName).c_str(), "r") : nullptr;
	if (!f) return;
	std::lock_guard<std::mutex> g(a->mu);
	for (char b[4096]; fgets(b, sizeof b, f); ) {
		std::string s = b;
		s.erase(s.find_last_not_of("\r\n") + 1);
		if (!s.empty()) a->inject.push_back(s);
	}
	fclose(f);
}

// Stops all delivery before it returns. It joins the reader only when the reader is not inside a
// delivery (which waits for this UI thread); otherwise the reader ends by itself within 50 ms.
// The handle stays valid (and inert) afterwards.
void CloseAltimeter(int* alt)
{
	Alt* a = (Alt*)alt;
	bool busy;
	if (!a) return;
	{
		std::lock_guard<std::mutex> g(a->mu);
		if (a->closed) return;
		a->closed = true;
		if (a->msgBox) *(int*)M.unbox(M.handle_target(a->msgBox)) = 0;
		busy = a->detached = a->delivering;
		write(a->wake[1], "x", 1);
	}
	if (busy) {
		pthread_detach(a->reader);
		return;
	}
	pthread_join(a->reader, nullptr);
	EndCapture(a);
	if (a->fd >= 0) close(a->fd);
	close(a->wake[0]), close(a->wake[1]);
}

int IsConsoleAllocated()
{
	const char* s = getenv("ALTIMETER_DEBUG");
	return s && *s;
}

void ConsoleDebugPrint(const char* text)
{
	if (IsConsoleAllocated() && text) printf("%s\n", text), fflush(stdout);
}

void WriteLine(const char* text)
{
	ConsoleDebugPrint(text);
}

}
