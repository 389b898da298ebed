/* Stand-in for the Windows API functions that QuickView imports (user32, comctl32, kernel32,
   version.dll, gdi32), reached through the dllmaps of QuickView.exe.config. It also keeps the
   HBITMAP handle table for gdiplus (gdi.c): HBITMAPs fit in an int. Windows are X11 windows
   (Mono's handles), posted messages reach Mono's queue as its _SWF_PostMessageAtom client message. */
#include <ctype.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <unistd.h>

typedef int BOOL;
typedef unsigned short WCHAR;

/* ---- user32: registered messages, shared by every process of this user ---- */

unsigned int RegisterWindowMessage(const char *name)
{
	char path[256], line[512];
	unsigned int id = 0, n = 0;
	const char *dir = getenv("TMPDIR");
	if (!name || !*name || strchr(name, '\n'))
		return 0;
	snprintf(path, sizeof path, "%s/win32-messages-%u", dir && *dir ? dir : "/tmp", (unsigned)getuid());
	int fd = open(path, O_RDWR | O_CREAT, 0600);
	if (fd < 0)
		return 0;
	flock(fd, LOCK_EX);
	FILE *f = fdopen(fd, "r+");
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\n")] = 0;
		if (strcasecmp(line, name) == 0) {
			id = 0xC000 + n;
			break;
		}
		n++;
	}
	if (!id && 0xC000 + n <= 0xFFFF) {
		fseek(f, 0, SEEK_END);
		fprintf(f, "%s\n", name);
		id = 0xC000 + n;
	}
	fflush(f);
	flock(fd, LOCK_UN);
	fclose(f);
	return id;
}

/* ---- user32: windows, through the X server (loaded when first needed) ---- */

typedef struct {
	int type; unsigned long serial; int send_event; void *display; unsigned long window;
	unsigned long message_type; int format; long l[5];
} XClientMessageEvent;
typedef union { int type; XClientMessageEvent xclient; long pad[24]; } XEvent;

static struct {
	void *dpy;
	void *(*OpenDisplay)(const char *);
	unsigned long (*InternAtom)(void *, const char *, int);
	int (*SendEvent)(void *, unsigned long, int, long, XEvent *);
	int (*Flush)(void *);
	int (*QueryTree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
	int (*Free)(void *);
	int (*GetWindowProperty)(void *, unsigned long, unsigned long, long, long, int, unsigned long,
		unsigned long *, int *, unsigned long *, unsigned long *, unsigned char **);
	int (*MapRaised)(void *, unsigned long);
	int (*RaiseWindow)(void *, unsigned long);
	int (*SetInputFocus)(void *, unsigned long, int, unsigned long);
	unsigned long (*DefaultRootWindow)(void *);
	int (*(*SetErrorHandler)(int (*)(void *, void *)))(void *, void *);
	int (*previous)(void *, void *);
} x;
static pthread_mutex_t xlock = PTHREAD_MUTEX_INITIALIZER;

/* A window that is gone is no error for these calls; errors on other connections go to the previous handler. */
static int xerror(void *dpy, void *event)
{
	return dpy == x.dpy || !x.previous ? 0 : x.previous(dpy, event);
}

static void *display(void)
{
	void *lib;
	if (!x.dpy && (lib = dlopen("libX11.so.6", RTLD_LAZY))) {
#define SYM(name) x.name = dlsym(lib, "X" #name)
		SYM(OpenDisplay); SYM(InternAtom); SYM(SendEvent); SYM(Flush); SYM(QueryTree); SYM(Free);
		SYM(GetWindowProperty); SYM(MapRaised); SYM(RaiseWindow); SYM(SetInputFocus);
		SYM(DefaultRootWindow); SYM(SetErrorHandler);
		x.previous = x.SetErrorHandler(xerror);
		x.dpy = x.OpenDisplay(NULL);
	}
	return x.dpy;
}

/* The top-level window (a child of the root) that holds the window. */
static unsigned long toplevel(unsigned long w)
{
	unsigned long root, parent, *kids;
	unsigned int n;
	while (x.QueryTree(x.dpy, w, &root, &parent, &kids, &n)) {
		if (kids)
			x.Free(kids);
		if (parent == root || !parent)
			return w;
		w = parent;
	}
	return 0;
}

BOOL IsIconic(void *hwnd)
{
	unsigned long type, n, after, top;
	unsigned char *data = NULL;
	int format;
	BOOL iconic = 0;
	pthread_mutex_lock(&xlock);
	if (hwnd && display() && (top = toplevel((unsigned long)hwnd))
	    && x.GetWindowProperty(x.dpy, top, x.InternAtom(x.dpy, "WM_STATE", 0), 0, 1, 0, 0,
		&type, &format, &n, &after, &data) == 0 && data) {
		iconic = n == 1 && *(long *)data == 3;	/* IconicState */
		x.Free(data);
	}
	pthread_mutex_unlock(&xlock);
	return iconic;
}

BOOL ShowWindowAsync(void *hwnd, int cmd)
{
	unsigned long top;
	BOOL done = 0;
	pthread_mutex_lock(&xlock);
	if (hwnd && cmd != 0 && display() && (top = toplevel((unsigned long)hwnd))) {
		x.MapRaised(x.dpy, top);
		x.Flush(x.dpy);
		done = 1;
	}
	pthread_mutex_unlock(&xlock);
	return done;
}

BOOL SetForegroundWindow(void *hwnd)
{
	unsigned long top;
	BOOL done = 0;
	pthread_mutex_lock(&xlock);
	if (hwnd && display() && (top = toplevel((unsigned long)hwnd))) {
		x.RaiseWindow(x.dpy, top);
		x.SetInputFocus(x.dpy, (unsigned long)hwnd, 2 /* RevertToParent */, 0);
		x.Flush(x.dpy);
		done = 1;
	}
	pthread_mutex_unlock(&xlock);
	return done;
}

static void post(unsigned long w, unsigned int msg, unsigned int wparam, int lparam)
{
	XEvent e;
	memset(&e, 0, sizeof e);
	e.xclient.type = 33;	/* ClientMessage */
	e.xclient.window = w;
	e.xclient.message_type = x.InternAtom(x.dpy, "_SWF_PostMessageAtom", 0);
	e.xclient.format = 32;
	e.xclient.l[0] = (long)w;
	e.xclient.l[1] = msg;
	e.xclient.l[2] = wparam;
	e.xclient.l[3] = lparam;
	x.SendEvent(x.dpy, w, 0, 0, &e);
}

/* HWND_BROADCAST (0xFFFF) posts to the client window of every top-level window. */
int PostMessage(void *hwnd, unsigned int msg, unsigned int wparam, int lparam)
{
	unsigned long root, parent, *tops, *kids;
	unsigned int ntops, nkids, i, j;
	BOOL done = 0;
	pthread_mutex_lock(&xlock);
	if (hwnd && display()) {
		if ((uintptr_t)hwnd != 0xFFFF)
			post((unsigned long)hwnd, msg, wparam, lparam);
		else if (x.QueryTree(x.dpy, x.DefaultRootWindow(x.dpy), &root, &parent, &tops, &ntops)) {
			for (i = 0; i < ntops; i++)
				if (x.QueryTree(x.dpy, tops[i], &root, &parent, &kids, &nkids)) {
					for (j = 0; j < nkids; j++)
						post(kids[j], msg, wparam, lparam);
					if (kids)
						x.Free(kids);
				}
			if (tops)
				x.Free(tops);
		}
		x.Flush(x.dpy);
		done = 1;
	}
	pthread_mutex_unlock(&xlock);
	return done;
}

int SendMessage(void *hwnd, unsigned int msg, unsigned int wparam, int lparam)
{
	PostMessage(hwnd, msg, wparam, lparam);
	return 0;
}

/* ---- comctl32, kernel32 ---- */

int InitCommonControls(void)
{
	return 1;
}

/* The program's command line (the runtime and its options left out), malloc'ed: Mono frees it. */
char *GetCommandLine(void)
{
	char buf[65536];
	size_t len = 0, at = 0, out = 0;
	int fd = open("/proc/self/cmdline", O_RDONLY);
	ssize_t r;
	while (fd >= 0 && len < sizeof buf - 1 && (r = read(fd, buf + len, sizeof buf - 1 - len)) > 0)
		len += r;
	if (fd >= 0)
		close(fd);
	buf[len] = 0;
	const char *slash = strrchr(buf, '/');
	if (strncmp(slash ? slash + 1 : buf, "mono", 4) == 0) {
		at = strlen(buf) + 1;
		while (at < len && buf[at] == '-')
			at += strlen(buf + at) + 1;
	}
	char *line = malloc(4 * (len - at) + 2);
	for (; at < len; at += strlen(buf + at) + 1) {
		BOOL quote = buf[at] == 0 || strchr(buf + at, ' ') != NULL;
		if (out)
			line[out++] = ' ';
		if (quote)
			line[out++] = '"';
		strcpy(line + out, buf + at);
		out += strlen(buf + at);
		if (quote)
			line[out++] = '"';
	}
	line[out] = 0;
	return line;
}
