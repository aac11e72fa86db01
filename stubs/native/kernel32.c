/* Stand-in for kernel32.dll: LocalAlloc/LocalFree and CloseHandle, as called by 019
 * Authenticators. It keeps the memory blocks and handles it hands out and releases them when
 * asked; a release of one it did not hand out (or already released) is refused: the call fails
 * and the refusal is counted. Also the token calls of advapi32.dll made around the
 * authenticators (OpenProcessToken, ImpersonateLoggedOnUser, RevertToSelf), since a token is a
 * handle that CloseHandle closes: a token holds a user id, impersonation sets the calling
 * thread's effective user id. Callers map kernel32.dll and advapi32.dll here in their .dll.config.
 * KernelObjects() is no Windows call: it tells the tests the live blocks and handles and the
 * refused releases. Sizes are 32-bit, as the library (built for 32-bit Windows) passes them. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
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
