/* Stand-in for kernel32.dll: LocalAlloc/LocalFree and CloseHandle, as called by 019
 * Authenticators. It keeps the memory blocks and handles it hands out and releases them when
 * asked; a release of one it did not hand out (or already released) is refused: the call fails
 * and the refusal is counted. Also the token calls of advapi32.dll made around the
 * authenticators (OpenProcessToken, ImpersonateLoggedOnUser, RevertToSelf), since a token is a
 * handle that CloseHandle closes: a token holds a user id, impersonation sets the calling
 * thread's effective user id. Callers map kernel32.dll and advapi32.dll here in their .dll.config.
 * KernelObjects() is no Windows call: it tells the tests the live blocks and handles and the
 * refused releases. Sizes are 32-bit, as the library (built for 32-bit Windows) passes them.
 * Also the INI profile calls of 003 IniFile (GetPrivateProfileString, WritePrivateProfileString,
 * strings in UTF-16 as CharSet.Unicode passes them): "[section]" and "key=value" lines of the
 * file, names matched without regard to case, a Windows path's backslashes read as slashes. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/syscall.h>
#include <unistd.h>

#define LMEM_ZEROINIT 0x40

struct object { struct object *next; void *handle; int isToken; uid_t uid; };

static struct object *objects;
static uintptr_t lastHandle;
static int refused;
static pthread_mutex_t mutex = PTHREAD_MUTEX_INITIALIZER;

static void add(void *handle, int isToken, uid_t uid)
{
    struct object *o = malloc(sizeof *o);
    o->handle = handle; o->isToken = isToken; o->uid = uid;
    pthread_mutex_lock(&mutex);
    o->next = objects; objects = o;
    pthread_mutex_unlock(&mutex);
}

/* Finds a live object; with take it is also removed (released), and a miss is counted. */
static int find(void *handle, int isToken, int take, uid_t *uid)
{
    int found = 0;
    pthread_mutex_lock(&mutex);
    for (struct object **p = &objects; *p; p = &(*p)->next)
        if ((*p)->handle == handle && (*p)->isToken == isToken) {
            struct object *o = *p;
            found = 1;
            if (uid) *uid = o->uid;
            if (take) { *p = o->next; free(o); }
            break;
        }
    if (take && !found) refused++;
    pthread_mutex_unlock(&mutex);
    return found;
}

void *LocalAlloc(uint32_t uFlags, uint32_t uBytes)
{
    void *p = (uFlags & LMEM_ZEROINIT) ? calloc(1, uBytes ? uBytes : 1) : malloc(uBytes ? uBytes : 1);
    if (p) add(p, 0, 0);
    return p;
}

void *LocalFree(void *hMem)
{
    if (!find(hMem, 0, 1, NULL)) return hMem;
    free(hMem);
    return NULL;
}

int CloseHandle(void *hObject)
{
    return find(hObject, 1, 1, NULL);
}

/* Only the current-process pseudo handle, (HANDLE)-1, is known: the token is of its effective user. */
int OpenProcessToken(void *ProcessHandle, uint32_t DesiredAccess, void **TokenHandle)
{
    if (ProcessHandle != (void *)(intptr_t)-1) return 0;
    pthread_mutex_lock(&mutex);
    *TokenHandle = (void *)(lastHandle += 4);
    pthread_mutex_unlock(&mutex);
    add(*TokenHandle, 1, geteuid());
    return 1;
}

/* setresuid by system call changes the calling thread only, as Windows impersonation does. */
int ImpersonateLoggedOnUser(void *hToken)
{
    uid_t uid;
    return find(hToken, 1, 0, &uid) && syscall(SYS_setresuid, -1, uid, -1) == 0;
}

int RevertToSelf(void)
{
    return syscall(SYS_setresuid, -1, getuid(), -1) == 0;
}

int KernelObjects(int *refusedReleases)
{
    int live = 0;
    pthread_mutex_lock(&mutex);
    for (struct object *o = objects; o; o = o->next) live++;
    *refusedReleases = refused;
    pthread_mutex_unlock(&mutex);
    return live;
}

/* UTF-16 to UTF-8 (characters of the basic plane), in a buffer the caller frees. */
static char *utf8(const uint16_t *w, int isPath)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(3 * n + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        uint16_t c = w[i];
        if (c == '\\' && isPath) c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return s;
}

/* The file's lines (at most 4096 of them), read into one buffer the caller frees; 0 when it is missing. */
static int readLines(const char *path, char **buffer, char **lines)
{
    FILE *f = fopen(path, "rb");
    if (!f) { *buffer = NULL; return 0; }
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    rewind(f);
    *buffer = malloc(size + 1);
    size = (long)fread(*buffer, 1, size, f);
    fclose(f);
    (*buffer)[size] = 0;
    int count = 0;
    for (char *line = strtok(*buffer, "\r\n"); line && count < 4096; line = strtok(NULL, "\r\n"))
        lines[count++] = line;
    return count;
}

static char *trim(char *s, size_t *length)
{
    while (*s == ' ' || *s == '\t') s++;
    size_t n = strlen(s);
    while (n && (s[n - 1] == ' ' || s[n - 1] == '\t')) n--;
    *length = n;
    return s;
}

/* 1 when the line is "[section]" (the name given), 0 when it names another section, -1 when it is no section line. */
static int isSection(char *line, const char *section)
{
    size_t n;
    line = trim(line, &n);
    if (n < 2 || line[0] != '[' || line[n - 1] != ']') return -1;
    return n - 2 == strlen(section) && strncasecmp(line + 1, section, n - 2) == 0;
}

/* The value of the line when it is "key=..." for the key given, else NULL. */
static char *valueOf(char *line, const char *key, size_t *length)
{
    char *eq = strchr(line, '=');
    size_t n;
    if (!eq) return NULL;
    char *name = trim(line, &n);
    if (name + n > eq) n = eq - name;
    while (n && (name[n - 1] == ' ' || name[n - 1] == '\t')) n--;
    if (n != strlen(key) || strncasecmp(name, key, n) != 0) return NULL;
    return trim(eq + 1, length);
}

int GetPrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *defaultValue,
                            uint16_t *returned, int size, const uint16_t *filePath)
{
    char *path = utf8(filePath, 1), *s = utf8(section, 0), *k = utf8(key, 0), *buffer, *lines[4096];
    int count = readLines(path, &buffer, lines), inSection = 0, copied = 0;
    const char *value = NULL;
    size_t length = 0;
    for (int i = 0; i < count && !value; i++) {
        int header = isSection(lines[i], s);
        if (header >= 0) inSection = header;
        else if (inSection) value = valueOf(lines[i], k, &length);
    }
    if (size > 0) {
        if (value)
            for (; copied < (int)length && copied < size - 1; copied++) returned[copied] = (unsigned char)value[copied];
        else
            for (; defaultValue && defaultValue[copied] && copied < size - 1; copied++) returned[copied] = defaultValue[copied];
        returned[copied] = 0;
    }
    free(path); free(s); free(k); free(buffer);
    return copied;
}

/* The key's line is replaced, or added at the end of its section, or with a new section at the end of the file. */
int WritePrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *value, const uint16_t *filePath)
{
    char *path = utf8(filePath, 1), *s = utf8(section, 0), *k = utf8(key, 0), *v = utf8(value, 0), *buffer, *lines[4096];
    int count = readLines(path, &buffer, lines), inSection = 0, found = -1, sectionEnd = -1;
    size_t length;
    for (int i = 0; i < count && found < 0; i++) {
        int header = isSection(lines[i], s);
        if (header >= 0) inSection = header;
        if (header == 1 || (header < 0 && inSection)) sectionEnd = i;
        if (header < 0 && inSection && valueOf(lines[i], k, &length)) found = i;
    }
    FILE *f = fopen(path, "wb");
    if (f) {
        for (int i = 0; i < count; i++) {
            if (i != found) fprintf(f, "%s\r\n", lines[i]);
            if (i == found || (found < 0 && i == sectionEnd)) fprintf(f, "%s=%s\r\n", k, v);
        }
        if (sectionEnd < 0) fprintf(f, "[%s]\r\n%s=%s\r\n", s, k, v);
        fclose(f);
    }
    free(path); free(s); free(k); free(v); free(buffer);
    return f != NULL;
}
