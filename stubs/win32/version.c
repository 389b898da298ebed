/* Stand-in for version.dll: reads the version resource (RT_VERSION) of a PE file. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;

static unsigned rd16(const unsigned char *p) { return p[0] | p[1] << 8; }
static uint32_t rd32(const unsigned char *p) { return rd16(p) | (uint32_t)rd16(p + 2) << 16; }

/* File offset of an RVA, through the section table. */
static long offset(const unsigned char *f, long sect, unsigned nsec, uint32_t rva)
{
	for (unsigned i = 0; i < nsec; i++) {
		const unsigned char *s = f + sect + i * 40;
		uint32_t va = rd32(s + 12), vs = rd32(s + 8) > rd32(s + 16) ? rd32(s + 8) : rd32(s + 16);
		if (rva >= va && rva < va + vs)
			return rd32(s + 20) + (rva - va);
	}
	return -1;
}

/* Reads the file (backslashes taken as '/') and returns its version resource, or NULL. */
static unsigned char *version_resource(const char *name, uint32_t *size)
{
	char *path = strdup(name), *c;
	unsigned char *f = NULL, *res = NULL;
	long len = 0;
	for (c = path; *c; c++)
		if (*c == '\\')
			*c = '/';
	FILE *fp = fopen(path, "rb");
	free(path);
	if (fp && fseek(fp, 0, SEEK_END) == 0 && (len = ftell(fp)) > 64 && (f = malloc(len))) {
		rewind(fp);
		if (fread(f, 1, len, fp) != (size_t)len)
			len = 0;
	}
	if (fp)
		fclose(fp);
#define IN(off, n) ((off) >= 0 && (long)(off) + (long)(n) <= len)
	if (!f || len < 64 || f[0] != 'M' || f[1] != 'Z')
		goto done;
	long pe = rd32(f + 0x3C), opt = pe + 24;
	if (!IN(pe, 24) || memcmp(f + pe, "PE\0\0", 4) || !IN(opt, 2))
		goto done;
	unsigned nsec = rd16(f + pe + 6);
	long sect = opt + rd16(f + pe + 20), dirs = opt + (rd16(f + opt) == 0x20b ? 112 : 96);
	if (!IN(dirs + 16, 8) || !IN(sect, nsec * 40))
		goto done;
	uint32_t resrva = rd32(f + dirs + 16);
	long base = offset(f, sect, nsec, resrva), dir = base;
	/* type RT_VERSION (16), then the first name and the first language */
	for (int level = 0; level < 3; level++) {
		if (!IN(dir, 16))
			goto done;
		unsigned n = rd16(f + dir + 12) + rd16(f + dir + 14), i = 0;
		if (level == 0)
			while (i < n && IN(dir + 16 + i * 8, 8) && rd32(f + dir + 16 + i * 8) != 16)
				i++;
		if (i >= n || !IN(dir + 16 + i * 8, 8))
			goto done;
		uint32_t to = rd32(f + dir + 20 + i * 8);
		if ((level < 2) != ((to & 0x80000000u) != 0))
			goto done;
		dir = base + (to & 0x7FFFFFFF);
	}
	if (!IN(dir, 8))
		goto done;
	long data = offset(f, sect, nsec, rd32(f + dir));
	*size = rd32(f + dir + 4);
	if (IN(data, *size) && *size && (res = malloc(*size)))
		memcpy(res, f + data, *size);
done:
	free(f);
	return res;
}

int GetFileVersionInfoSize(const char *name, int *handle)
{
	uint32_t size = 0;
	unsigned char *res = version_resource(name, &size);
	if (handle)
		*handle = 0;
	free(res);
	return res ? (int)size : 0;
}

BOOL GetFileVersionInfo(const char *name, int handle, int size, unsigned char *buffer)
{
	uint32_t have = 0;
	unsigned char *res = version_resource(name, &have);
	if (!res || size <= 0 || !buffer) {
		free(res);
		return 0;
	}
	memcpy(buffer, res, have < (uint32_t)size ? have : (uint32_t)size);
	free(res);
	return 1;
}

/* Walks the VS_VERSIONINFO nodes named by sub ("\StringFileInfo\040904B0\FileVersion", "\VarFileInfo\Translation",
   "\"). Text values come back as a UTF-8 copy that stays until the next call, others point into the block. */
BOOL VerQueryValue(const unsigned char *block, const char *sub, void **value, unsigned *len)
{
	const unsigned char *node = block;
	if (!block || !sub)
		return 0;
	for (;;) {
		unsigned key = 6, vlen;
		while (rd16(node + key))
			key += 2;
		const unsigned char *val = node + ((key + 2 + 3) & ~3);
		vlen = rd16(node + 4) == 1 ? rd16(node + 2) * 2 : rd16(node + 2);
		while (*sub == '\\')
			sub++;
		if (!*sub) {
			if (rd16(node + 2) == 0)
				return 0;
			if (rd16(node + 4) == 1) {
				char *s = malloc(vlen * 3 / 2 + 1), *o = s;
				for (unsigned i = 0; i < vlen && rd16(val + i); i += 2) {
					unsigned ch = rd16(val + i);
					if (ch < 0x80)
						*o++ = ch;
					else if (ch < 0x800)
						*o++ = 0xC0 | ch >> 6, *o++ = 0x80 | (ch & 0x3F);
					else
						*o++ = 0xE0 | ch >> 12, *o++ = 0x80 | (ch >> 6 & 0x3F), *o++ = 0x80 | (ch & 0x3F);
				}
				*o = 0;
				static char *last;
				free(last);
				*value = last = s;
				*len = rd16(node + 2);
			} else {
				*value = (void *)val;
				*len = vlen;
			}
			return 1;
		}
		size_t n = strcspn(sub, "\\");
		const unsigned char *child = val + ((vlen + 3) & ~3), *end = node + rd16(node);
		while (child + 6 < end && rd16(child)) {
			unsigned i = 0;
			while (i < n && rd16(child + 6 + 2 * i) && (rd16(child + 6 + 2 * i) | 0x20) == ((unsigned char)sub[i] | 0x20))
				i++;
			if (i == n && rd16(child + 6 + 2 * n) == 0)
				break;
			child += (rd16(child) + 3) & ~3;
		}
		if (child + 6 >= end || !rd16(child))
			return 0;
		node = child;
		sub += n;
	}
}
