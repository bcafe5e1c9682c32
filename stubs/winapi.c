/*
 * Stand-in for the Windows API entry points that FileNavigator's mWinAPI declares from kernel32,
 * shell32 and user32, which Windows alone has. Built as libkernel32.so, libshell32.so and
 * libuser32.so, it does the plain work on this machine's files. A "\" in a path is read as "/",
 * so a drive "C:" is the relative folder "C:".
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <fnmatch.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/vfs.h>
#include <sys/wait.h>
#include <unistd.h>

typedef struct { uint32_t dwLowDateTime, dwHighDateTime; } FILETIME;

typedef struct {
	uint32_t dwFileAttributes;
	FILETIME ftCreationTime, ftLastAccessTime, ftLastWriteTime;
	uint32_t nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
	char cFileName[260];
	char cAlternateFileName[14];
} WIN32_FIND_DATAA;

typedef struct {
	void *hIcon;
	int iIcon;
	uint32_t dwAttributes;
	char szDisplayName[260];
	char szTypeName[80];
} SHFILEINFOA;

static struct { DIR *dir; char folder[4096]; char pattern[260]; } searches[64];

static void unix_path(char *out, const char *path)
{
	snprintf(out, 4096, "%s", path);
	for (char *c = out; *c; c++)
		if (*c == '\\')
			*c = '/';
}

static int attributes(const char *path)
{
	struct stat st;
	const char *name = strrchr(path, '/');
	int attr = 0;
	if (stat(path, &st) != 0)
		return -1;
	name = name ? name + 1 : path;
	if (S_ISDIR(st.st_mode))
		attr |= 16;
	if (name[0] == '.')
		attr |= 2;
	if (access(path, W_OK) != 0)
		attr |= 1;
	return attr ? attr : 128;
}

int GetFileAttributesA(const char *lpFileName)
{
	char path[4096];
	unix_path(path, lpFileName);
	return attributes(path);
}

int FindNextFileA(int hFindFile, WIN32_FIND_DATAA *data)
{
	struct dirent *entry;
	struct stat st;
	char path[8192];
	if (hFindFile < 1 || hFindFile > 64 || !searches[hFindFile - 1].dir)
		return 0;
	while ((entry = readdir(searches[hFindFile - 1].dir)) != NULL) {
		if (fnmatch(searches[hFindFile - 1].pattern, entry->d_name, FNM_CASEFOLD) != 0)
			continue;
		snprintf(path, sizeof path, "%s/%s", searches[hFindFile - 1].folder, entry->d_name);
		memset(data, 0, sizeof *data);
		if (stat(path, &st) == 0) {
			data->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
			data->nFileSizeLow = (uint32_t)st.st_size;
		}
		data->dwFileAttributes = (uint32_t)attributes(path);
		snprintf(data->cFileName, sizeof data->cFileName, "%s", entry->d_name);
		return 1;
	}
	return 0;
}

int FindClose(int hFindFile)
{
	if (hFindFile < 1 || hFindFile > 64 || !searches[hFindFile - 1].dir)
		return 0;
	closedir(searches[hFindFile - 1].dir);
	searches[hFindFile - 1].dir = NULL;
	return 1;
}

int FindFirstFileA(const char *lpFileName, WIN32_FIND_DATAA *data)
{
	char path[4096];
	char *slash, *pattern;
	int slot = 0;
	while (slot < 64 && searches[slot].dir)
		slot++;
	if (slot == 64)
		return -1;
	unix_path(path, lpFileName);
	slash = strrchr(path, '/');
	pattern = slash ? slash + 1 : path;
	/* Windows' "*.*" matches every name, with a dot or without. */
	snprintf(searches[slot].pattern, 260, "%s", strcmp(pattern, "*.*") == 0 ? "*" : pattern);
	if (slash)
		*slash = '\0';
	snprintf(searches[slot].folder, 4096, "%s", !slash ? "." : slash == path ? "/" : path);
	searches[slot].dir = opendir(searches[slot].folder);
	if (!searches[slot].dir)
		return -1;
	if (!FindNextFileA(slot + 1, data)) {
		FindClose(slot + 1);
		return -1;
	}
	return slot + 1;
}

int GetDriveTypeA(const char *nDrive)
{
	char path[4096];
	struct statfs fs;
	unix_path(path, nDrive);
	if (statfs(path, &fs) != 0)
		return 1;
	switch ((uint32_t)fs.f_type) {
	case 0x6969: case 0x517B: case 0xFF534D42: case 0xFE534D42:
		return 4;
	case 0x9660: case 0x15013346:
		return 5;
	case 0x01021994: case 0x858458F6:
		return 6;
	default:
		return 3;
	}
}

void *SHGetFileInfoA(const char *pszPath, int dwFileAttributes, SHFILEINFOA *psfi, int cbFileInfo, int uFlags)
{
	char path[4096];
	struct stat st;
	unix_path(path, pszPath);
	if (stat(path, &st) != 0)
		return NULL;
	psfi->hIcon = NULL;
	psfi->iIcon = S_ISDIR(st.st_mode) ? 4 : 3;
	return (void *)1;
}

int DestroyIcon(int hIcon)
{
	return 1;
}

int ShellExecuteA(int hwnd, const char *lpOperation, const char *lpFile, const char *lpParameters, const char *lpDirectory, int nShowCmd)
{
	char folder[4096], file[4096], path[8192];
	struct stat st;
	pid_t child;
	unix_path(folder, lpDirectory ? lpDirectory : ".");
	unix_path(file, lpFile);
	if (stat(folder, &st) != 0 || !S_ISDIR(st.st_mode))
		return 3;
	if (file[0] == '/')
		snprintf(path, sizeof path, "%s", file);
	else
		snprintf(path, sizeof path, "%s/%s", folder, file);
	if (stat(path, &st) != 0)
		return 2;
	if (!S_ISREG(st.st_mode) || access(path, X_OK) != 0)
		return 31;
	/* The child starts the file from a grandchild and leaves at once, so nothing is left to reap. */
	child = fork();
	if (child == 0) {
		if (fork() == 0 && chdir(folder) == 0)
			execl(path, path, lpParameters, (char *)NULL);
		_exit(0);
	}
	waitpid(child, NULL, 0);
	return 42;
}
