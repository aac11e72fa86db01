/* Stand-in for secur32.dll (SSPI), as called by 019 Authenticators: the client side of the
 * Negotiate package, answering with NTLM messages. AcquireCredentialsHandleW keeps the domain and
 * user of the credentials (those given, or the calling thread's user on this host);
 * InitializeSecurityContextW writes a NEGOTIATE message, then answers the server's CHALLENGE
 * with an AUTHENTICATE message naming that domain and user (its responses are left empty: no
 * cryptography here). FreeCredentialsHandle and DeleteSecurityContext release the handles; a
 * handle not handed out, or already released, is refused with SEC_E_INVALID_HANDLE and counted.
 * SspiHandles() is no Windows call: it tells the tests the live handles and refused releases.
 * A SecHandle is two 32-bit words, as in the library (built for 32-bit Windows). */
#include <pthread.h>
#include <pwd.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define SEC_E_OK                0
#define SEC_I_CONTINUE_NEEDED   0x00090312
#define SEC_E_INVALID_HANDLE    ((int32_t)0x80090301)
#define SEC_E_SECPKG_NOT_FOUND  ((int32_t)0x80090305)
#define SEC_E_INVALID_TOKEN     ((int32_t)0x80090308)
#define SEC_E_OUT_OF_SEQUENCE   ((int32_t)0x80090310)
#define SEC_E_BUFFER_TOO_SMALL  ((int32_t)0x80090321)
#define SECBUFFER_TOKEN 2
#define NAME_MAX_CHARS 256

typedef uint16_t WCHAR;
typedef struct { uint32_t dwLower, dwUpper; } SecHandle;
typedef struct { uint32_t cbBuffer, BufferType; void *pvBuffer; } SecBuffer;
typedef struct { uint32_t ulVersion, cBuffers; SecBuffer *pBuffers; } SecBufferDesc;
typedef struct {
    WCHAR *User; uint32_t UserLength; WCHAR *Domain; uint32_t DomainLength;
    WCHAR *Password; uint32_t PasswordLength; uint32_t Flags;
} SEC_WINNT_AUTH_IDENTITY_W;

/* A credentials handle (cred == 0) or a context handle (cred: its credentials' id). */
struct handle {
    struct handle *next; uint32_t id, cred; int complete;
    WCHAR domain[NAME_MAX_CHARS], user[NAME_MAX_CHARS]; uint32_t domainLength, userLength;
};

static struct handle *handles;
static uint32_t lastId;
static int refused;
static pthread_mutex_t mutex = PTHREAD_MUTEX_INITIALIZER;

static struct handle *find(SecHandle *h, int context)
{
    if (!h) return NULL;
    for (struct handle *p = handles; p; p = p->next)
        if (p->id == h->dwLower && (p->cred != 0) == context) return p;
    return NULL;
}

static void give(struct handle *p, SecHandle *h)
{
    p->id = ++lastId;
    p->next = handles; handles = p;
    h->dwLower = p->id; h->dwUpper = 0;
}

static int32_t release(SecHandle *h, int context)
{
    pthread_mutex_lock(&mutex);
    struct handle *p = find(h, context);
    if (p) {
        struct handle **q = &handles;
        while (*q != p) q = &(*q)->next;
        *q = p->next;
        free(p);
    } else refused++;
    pthread_mutex_unlock(&mutex);
    return p ? SEC_E_OK : SEC_E_INVALID_HANDLE;
}

static uint32_t widen(WCHAR *to, const char *from)
{
    uint32_t n = 0;
    while (from[n] && n < NAME_MAX_CHARS) { to[n] = (unsigned char)from[n]; n++; }
    return n;
}

static uint32_t copy(WCHAR *to, const WCHAR *from, uint32_t length)
{
    if (!from) return 0;
    if (length > NAME_MAX_CHARS) length = NAME_MAX_CHARS;
    memcpy(to, from, length * sizeof(WCHAR));
    return length;
}

static int equals(const WCHAR *s, const char *ascii)
{
    while (*ascii && *s == (unsigned char)*ascii) { s++; ascii++; }
    return *s == 0 && *ascii == 0;
}

int32_t AcquireCredentialsHandleW(WCHAR *pszPrincipal, WCHAR *pszPackage, uint32_t fCredentialUse,
    void *pvLogonId, SEC_WINNT_AUTH_IDENTITY_W *pAuthData, void *pGetKeyFn, void *pvGetKeyArgument,
    SecHandle *phCredential, int64_t *ptsExpiry)
{
    if (!pszPackage || !(equals(pszPackage, "Negotiate") || equals(pszPackage, "NTLM")))
        return SEC_E_SECPKG_NOT_FOUND;
    struct handle *p = calloc(1, sizeof *p);
    if (pAuthData) {
        p->userLength = copy(p->user, pAuthData->User, pAuthData->UserLength);
        p->domainLength = copy(p->domain, pAuthData->Domain, pAuthData->DomainLength);
    } else {
        /* The calling thread's (possibly impersonated) user, of this host's domain. */
        char name[NAME_MAX_CHARS + 1] = "";
        struct passwd pw, *found = NULL; char buffer[4096];
        getpwuid_r(geteuid(), &pw, buffer, sizeof buffer, &found);
        p->userLength = widen(p->user, found ? found->pw_name : "");
        gethostname(name, NAME_MAX_CHARS);
        p->domainLength = widen(p->domain, name);
    }
    pthread_mutex_lock(&mutex);
    give(p, phCredential);
    pthread_mutex_unlock(&mutex);
    if (ptsExpiry) *ptsExpiry = INT64_MAX;
    return SEC_E_OK;
}

static void put16(uint8_t *b, uint16_t v) { b[0] = v; b[1] = v >> 8; }
static void put32(uint8_t *b, uint32_t v) { put16(b, v); put16(b + 2, v >> 16); }
static uint32_t get32(const uint8_t *b) { return b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24; }

/* An NTLM security buffer field: length, maximum length, offset. */
static void field(uint8_t *b, uint32_t length, uint32_t offset)
{
    put16(b, length); put16(b + 2, length); put32(b + 4, offset);
}

static SecBuffer *token(SecBufferDesc *desc)
{
    for (uint32_t i = 0; desc && i < desc->cBuffers; i++)
        if ((desc->pBuffers[i].BufferType & 0xFFF) == SECBUFFER_TOKEN) return &desc->pBuffers[i];
    return NULL;
}

int32_t InitializeSecurityContextW(SecHandle *phCredential, SecHandle *phContext,
    WCHAR *pszTargetName, uint32_t fContextReq, uint32_t Reserved1, uint32_t TargetDataRep,
    SecBufferDesc *pInput, uint32_t Reserved2, SecHandle *phNewContext, SecBufferDesc *pOutput,
    uint32_t *pfContextAttr, int64_t *ptsExpiry)
{
    int32_t status;
    SecBuffer *out = token(pOutput), *in = token(pInput);
    pthread_mutex_lock(&mutex);
    struct handle *cred = find(phCredential, 0), *context = phContext ? find(phContext, 1) : NULL;
    if (!cred || (phContext && (!context || context->cred != cred->id))) status = SEC_E_INVALID_HANDLE;
    else if (!out) status = SEC_E_INVALID_TOKEN;
    else if (!phContext) {
        /* NEGOTIATE: Unicode, request target, NTLM, always sign, extended session security. */
        if (out->cbBuffer < 32) status = SEC_E_BUFFER_TOO_SMALL;
        else {
            uint8_t *b = out->pvBuffer;
            memset(b, 0, 32);
            memcpy(b, "NTLMSSP", 8); put32(b + 8, 1); put32(b + 12, 0x00088205);
            field(b + 16, 0, 32); field(b + 24, 0, 32);
            out->cbBuffer = 32;
            context = calloc(1, sizeof *context);
            context->cred = cred->id;
            give(context, phNewContext);
            status = SEC_I_CONTINUE_NEEDED;
        }
    }
    else if (context->complete) status = SEC_E_OUT_OF_SEQUENCE;
    else if (!in || in->cbBuffer < 32 || memcmp(in->pvBuffer, "NTLMSSP", 8) || get32((uint8_t *)in->pvBuffer + 8) != 2)
        status = SEC_E_INVALID_TOKEN;
    else {
        /* AUTHENTICATE with the challenge's flags; domain and user follow the 64-byte header. */
        uint32_t domainBytes = cred->domainLength * 2, userBytes = cred->userLength * 2;
        if (out->cbBuffer < 64 + domainBytes + userBytes) status = SEC_E_BUFFER_TOO_SMALL;
        else {
            uint8_t *b = out->pvBuffer;
            memset(b, 0, 64);
            memcpy(b, "NTLMSSP", 8); put32(b + 8, 3);
            field(b + 12, 0, 64); field(b + 20, 0, 64);
            field(b + 28, domainBytes, 64); field(b + 36, userBytes, 64 + domainBytes);
            field(b + 44, 0, 64 + domainBytes + userBytes); field(b + 52, 0, 64 + domainBytes + userBytes);
            put32(b + 60, get32((uint8_t *)in->pvBuffer + 20));
            memcpy(b + 64, cred->domain, domainBytes);
            memcpy(b + 64 + domainBytes, cred->user, userBytes);
            out->cbBuffer = 64 + domainBytes + userBytes;
            context->complete = 1;
            if (phNewContext && phNewContext != phContext) *phNewContext = *phContext;
            status = SEC_E_OK;
        }
    }
    pthread_mutex_unlock(&mutex);
    if (pfContextAttr) *pfContextAttr = 0;
    if (ptsExpiry) *ptsExpiry = INT64_MAX;
    return status;
}

int32_t DeleteSecurityContext(SecHandle *phContext)
{
    return release(phContext, 1);
}

int32_t FreeCredentialsHandle(SecHandle *phCredential)
{
    return release(phCredential, 0);
}

int SspiHandles(int *refusedReleases)
{
    int live = 0;
    pthread_mutex_lock(&mutex);
    for (struct handle *p = handles; p; p = p->next) live++;
    *refusedReleases = refused;
    pthread_mutex_unlock(&mutex);
    return live;
}
