/*
 * Stand-in for the Windows network's Netapi32.dll, which this machine lacks. Built into
 * libNetapi32.so beside LUD.exe, where Mono finds it for "Netapi32.dll". It reads the folder tree
 * named by the environment variable LUD_NETWORK: <workgroup>/<computer>/<share>/.
 * NetShareEnum at level 0 lists a computer's subfolders as its shares, in one buffer that
 * NetApiBufferFree frees. It returns 5 (access denied) while the computer's folder holds a file
 * "password" and no file "connected" (the "net use" stand-in writes it), and 53 (network path not
 * found) for an unknown computer.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ACCESS_DENIED 5
#define BAD_NETPATH 53
#define INVALID_LEVEL 124
#define NOT_ENOUGH_MEMORY 8

/* The folder of a computer, named in UTF-16 with or without leading backslashes, or NULL */
static char *computerFolder(const uint16_t *server)
{
	char name[512];
	size_t length = 0;
	const char *network = getenv("LUD_NETWORK");
	while (*server == '\\') server++;
	for (; *server && length < sizeof name - 4; server++) {
		unsigned c = *server;
		if (c < 0x80) {
			name[length++] = (char)c;
		} else if (c < 0x800) {
			name[length++] = (char)(0xC0 | c >> 6);
			name[length++] = (char)(0x80 | (c & 0x3F));
		} else {
			name[length++] = (char)(0xE0 | c >> 12);
			name[length++] = (char)(0x80 | (c >> 6 & 0x3F));
			name[length++] = (char)(0x80 | (c & 0x3F));
		}
	}
	name[length] = 0;
	DIR *workgroups = network ? opendir(network) : NULL;
	if (!workgroups) return NULL;
	char *found = NULL;
	struct dirent *workgroup;
	struct stat info;
	while (!found && (workgroup = readdir(workgroups))) {
		if (workgroup->d_name[0] == '.' || !length) continue;
		char *path = malloc(strlen(network) + strlen(workgroup->d_name) + length + 3);
		strcat(strcat(strcat(strcat(strcpy(path, network), "/"), workgroup->d_name), "/"), name);
		if (stat(path, &info) == 0 && S_ISDIR(info.st_mode)) found = path;
		else free(path);
	}
	closedir(workgroups);
	return found;
}

static int fileIn(const char *folder, const char *name)
{
	char path[4096];
	strcat(strcat(strcpy(path, folder), "/"), name);
	return access(path, F_OK) == 0;
}

static int isShare(const struct dirent *entry)
{
	return entry->d_type == DT_DIR && strcmp(entry->d_name, ".") && strcmp(entry->d_name, "..");
}

/* UTF-8 to UTF-16 (the basic plane), ended by a zero; returns the units written with it */
static size_t toUtf16(const char *text, uint16_t *out)
{
	size_t units = 0;
	const unsigned char *c = (const unsigned char *)text;
	while (*c) {
		unsigned code;
		if (*c < 0x80) code = *c++;
		else if (*c < 0xE0) { code = (c[0] & 0x1F) << 6 | (c[1] & 0x3F); c += 2; }
		else { code = (c[0] & 0x0F) << 12 | (c[1] & 0x3F) << 6 | (c[2] & 0x3F); c += 3; }
		if (out) out[units] = (uint16_t)code;
		units++;
	}
	if (out) out[units] = 0;
	return units + 1;
}

int NetShareEnum(const uint16_t *serverName, int level, void **buffer, uint32_t prefMaxLen,
	int *entriesRead, int *totalEntries, int *resumeHandle)
{
	(void)prefMaxLen;
	(void)resumeHandle;
	if (level != 0) return INVALID_LEVEL;
	char *folder = computerFolder(serverName);
	if (!folder) return BAD_NETPATH;
	if (fileIn(folder, "password") && !fileIn(folder, "connected")) {
		free(folder);
		return ACCESS_DENIED;
	}
	struct dirent **shares;
	int count = scandir(folder, &shares, isShare, alphasort);
	free(folder);
	if (count < 0) return BAD_NETPATH;
	/* One pointer a share (SHARE_INFO_0), then the names they point to */
	size_t size = count * sizeof(uint16_t *);
	for (int i = 0; i < count; i++) size += toUtf16(shares[i]->d_name, NULL) * sizeof(uint16_t);
	uint16_t **entries = malloc(size ? size : 1);
	if (!entries) return NOT_ENOUGH_MEMORY;
	uint16_t *names = (uint16_t *)(entries + count);
	for (int i = 0; i < count; i++) {
		entries[i] = names;
		names += toUtf16(shares[i]->d_name, names);
		free(shares[i]);
	}
	free(shares);
	*buffer = entries;
	*entriesRead = *totalEntries = count;
	return 0;
}

int NetApiBufferFree(void *buffer)
{
	free(buffer);
	return 0;
}
