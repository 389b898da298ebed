/* Stand-in for the gdi32 functions of QuickView (DeleteObject, StartPage, EndPage) and the gdiplus
   HBITMAP table: an HBITMAP is a small number (it must fit the program's int), the entry holds the
   bitmap libgdiplus made for it. Every other Gdip* function resolves to libgdiplus (linked in). */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

#define FIRST 0x10000
typedef int BOOL;

static void **table;
static unsigned count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

extern int GdipDisposeImage(void *image);
extern int GdipGetPostScriptSavePage(void *graphics);

static void *real(const char *name)
{
	static void *lib;
	if (!lib)
		lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
	return lib ? dlsym(lib, name) : NULL;
}

/* The bitmap of a table handle (NULL if it is none). */
static void *lookup(uintptr_t h)
{
	void *bmp = NULL;
	pthread_mutex_lock(&lock);
	if (h >= FIRST && h - FIRST < count)
		bmp = table[h - FIRST];
	pthread_mutex_unlock(&lock);
	return bmp;
}

int GdipCreateHBITMAPFromBitmap(void *bitmap, void **hbm, unsigned background)
{
	void *bmp = NULL;
	unsigned i;
	int (*create)(void *, void **, unsigned) = real("GdipCreateHBITMAPFromBitmap");
	int status = create(bitmap, &bmp, background);
	if (status != 0)
		return status;
	pthread_mutex_lock(&lock);
	for (i = 0; i < count && table[i]; i++)
		;
	if (i == count) {
		void **grown = realloc(table, (count + 64) * sizeof *table);
		if (grown) {
			table = grown;
			for (unsigned j = count; j < count + 64; j++)
				table[j] = NULL;
			count += 64;
		}
	}
	if (i < count)
		table[i] = bmp;
	pthread_mutex_unlock(&lock);
	if (i >= count) {
		GdipDisposeImage(bmp);
		return 3;	/* OutOfMemory */
	}
	*hbm = (void *)(uintptr_t)(FIRST + i);
	return 0;
}

int GdipCreateBitmapFromHBITMAP(void *hbm, void *hpal, void **bitmap)
{
	int (*create)(void *, void *, void **) = real("GdipCreateBitmapFromHBITMAP");
	void *bmp = lookup((uintptr_t)hbm);
	return create(bmp ? bmp : hbm, hpal, bitmap);
}

BOOL DeleteObject(void *h)
{
	void *bmp = NULL;
	uintptr_t i = (uintptr_t)h - FIRST;
	pthread_mutex_lock(&lock);
	if ((uintptr_t)h >= FIRST && i < count) {
		bmp = table[i];
		table[i] = NULL;
	}
	pthread_mutex_unlock(&lock);
	return bmp && GdipDisposeImage(bmp) == 0;
}

/* A printer hDC (Graphics.GetHdc) is the libgdiplus graphics: its page starts by itself, EndPage emits it. */
int StartPage(void *hdc)
{
	return hdc ? 1 : 0;
}

int EndPage(void *hdc)
{
	return hdc && GdipGetPostScriptSavePage(hdc) == 0 ? 1 : 0;
}
