/* Stands in for Shield\shieldapi.dll, the API of the redirection driver that
 * BeldaTia.ShieldController (002) calls by P/Invoke. Only the 21 entry points NativeMethods.cs
 * declares. It keeps the rules it is given in this process, as the driver would keep them, answers
 * the layer queries from them, and after each change writes them, one line per rule, to
 * shield.rules in the run folder (the parent of MONO_REGISTRY_PATH) so they can be seen from
 * outside. Nothing is redirected on this machine. */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ShieldError, ShieldAction, ShieldLayer and ShieldProtocol, by position as in NativeMethods.cs */
enum { NoError, UnknownError, NotSupported, InvalidAction, NotSet, NotEnoughMemory,
       InvalidComplementFilter, FilterNotFound, AmbiguousMatch, ProtocolIsNotTcp,
       DestinationPortNotSet, ApplicationPathNotFound };
enum { ActionAccept, ActionDrop, ActionRedirect, ActionSnat };
enum { LayerInbound, LayerOutbound, LayerForward, LayerConnect };
enum { ProtocolTcp, ProtocolUdp };

typedef struct { uint16_t startPort, endPort; } PortRange;
typedef struct { uint32_t ip; uint16_t port; } Destination;
typedef struct { uint32_t start, end; } Address;

typedef struct {
    int layer, action, protocol;
    unsigned char id[16];
    uint64_t weight;
    PortRange port; int portSet;
    Destination to;
    Address source; int sourceSet;
    uint32_t inInterface;
    char application[1024];
} Filter;

static Filter *rules;
static size_t ruleCount;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static const char *layerNames[] = { "inbound", "outbound", "forward", "connect" };
static const char *actionNames[] = { "accept", "drop", "redirect", "snat" };

static void printIp(FILE *f, uint32_t ip)
{
    fprintf(f, "%u.%u.%u.%u", ip >> 24, (ip >> 16) & 255, (ip >> 8) & 255, ip & 255);
}

/* Called with the lock held. */
static void writeRules(void)
{
    const char *registry = getenv("MONO_REGISTRY_PATH");
    char path[4096];
    if (!registry)
        return;
    snprintf(path, sizeof path, "%s/../shield.rules", registry);
    FILE *f = fopen(path, "w");
    if (!f)
        return;
    for (size_t i = 0; i < ruleCount; i++) {
        Filter *r = &rules[i];
        const unsigned char *g = r->id;
        fprintf(f, "%s %s id=%02x%02x%02x%02x-%02x%02x-%02x%02x-%02x%02x-%02x%02x%02x%02x%02x%02x"
                   " weight=%llu %s port=%u-%u", layerNames[r->layer], actionNames[r->action],
                g[3], g[2], g[1], g[0], g[5], g[4], g[7], g[6], g[8], g[9], g[10], g[11], g[12],
                g[13], g[14], g[15], (unsigned long long)r->weight,
                r->protocol == ProtocolTcp ? "tcp" : "udp", r->port.startPort, r->port.endPort);
        if (r->action == ActionRedirect) {
            fputs(" to=", f); printIp(f, r->to.ip); fprintf(f, ":%u", r->to.port);
        }
        if (r->sourceSet) {
            fputs(" source=", f); printIp(f, r->source.start); fputc('-', f); printIp(f, r->source.end);
        }
        if (r->inInterface)
            fprintf(f, " in-interface=%u", r->inInterface);
        if (r->application[0])
            fprintf(f, " application=%s", r->application);
        fputc('\n', f);
    }
    fclose(f);
}

static int create(int layer, int action, const Destination *to, void **filter)
{
    Filter *f = calloc(1, sizeof *f);
    if (!f)
        return NotEnoughMemory;
    f->layer = layer;
    f->action = action;
    if (to)
        f->to = *to;
    *filter = f;
    return NoError;
}

int ShieldCreateForwardFilter(int action, void **filter)
{
    if (action != ActionAccept && action != ActionDrop)
        return InvalidAction;
    return create(LayerForward, action, NULL, filter);
}

int ShieldCreateForwardRedirectFilter(const Destination *destination, void **filter)
{
    return create(LayerForward, ActionRedirect, destination, filter);
}

int ShieldCreateConnectFilter(int connectAction, void **filter)
{
    return create(LayerConnect, ActionAccept, NULL, filter);
}

int ShieldCreateConnectRedirectFilter(const Destination *destination, void **filter)
{
    return create(LayerConnect, ActionRedirect, destination, filter);
}

int ShieldFreeFilter(Filter *filter) { free(filter); return NoError; }
int ShieldFilterSetWeight(Filter *filter, uint64_t weight) { filter->weight = weight; return NoError; }
int ShieldFilterSetId(Filter *filter, const unsigned char *id) { memcpy(filter->id, id, 16); return NoError; }
int ShieldFilterGetId(Filter *filter, unsigned char *id) { memcpy(id, filter->id, 16); return NoError; }
int ShieldFilterSetProtocol(Filter *filter, int protocol) { filter->protocol = protocol; return NoError; }
int ShieldFilterSetInInterfaceIndex(Filter *filter, uint32_t index) { filter->inInterface = index; return NoError; }

int ShieldFilterSetDestinationPort(Filter *filter, const PortRange *range)
{
    filter->port = *range;
    filter->portSet = 1;
    return NoError;
}

/* The path comes as UTF-16 (CharSet.Unicode) and is kept as UTF-8. */
int ShieldFilterSetApplicationPath(Filter *filter, const uint16_t *path)
{
    size_t n = 0;
    for (; *path && n + 4 < sizeof filter->application; path++) {
        uint16_t c = *path;
        if (c < 0x80) {
            filter->application[n++] = (char)c;
        } else if (c < 0x800) {
            filter->application[n++] = (char)(0xC0 | c >> 6);
            filter->application[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            filter->application[n++] = (char)(0xE0 | c >> 12);
            filter->application[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            filter->application[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    filter->application[n] = 0;
    return NoError;
}

int ShieldFilterSetSourceAddress(Filter *filter, const Address *address)
{
    filter->source = *address;
    filter->sourceSet = 1;
    return NoError;
}

/* The driver keeps its own copy of the rule; the caller frees its handle afterwards. */
int ShieldInsertFilter(Filter *filter)
{
    if (filter->action == ActionRedirect && filter->protocol != ProtocolTcp)
        return ProtocolIsNotTcp;
    if (filter->action == ActionRedirect && !filter->portSet)
        return DestinationPortNotSet;
    pthread_mutex_lock(&lock);
    Filter *grown = realloc(rules, (ruleCount + 1) * sizeof *rules);
    if (!grown) {
        pthread_mutex_unlock(&lock);
        return NotEnoughMemory;
    }
    rules = grown;
    rules[ruleCount++] = *filter;
    writeRules();
    pthread_mutex_unlock(&lock);
    return NoError;
}

int ShieldDeleteRulesAndStop(void)
{
    pthread_mutex_lock(&lock);
    free(rules);
    rules = NULL;
    ruleCount = 0;
    writeRules();
    pthread_mutex_unlock(&lock);
    return NoError;
}

/* An array of copies of the layer's rules, freed with ShieldFreeShieldFilters. */
int ShieldGetFiltersForLayer(int layer, Filter ***filters, uint64_t *size)
{
    pthread_mutex_lock(&lock);
    *filters = calloc(ruleCount ? ruleCount : 1, sizeof **filters);
    *size = 0;
    for (size_t i = 0; *filters && i < ruleCount; i++) {
        if (rules[i].layer == layer && ((*filters)[*size] = malloc(sizeof(Filter))))
            *(*filters)[(*size)++] = rules[i];
    }
    pthread_mutex_unlock(&lock);
    return *filters ? NoError : NotEnoughMemory;
}

int ShieldFreeShieldFilters(Filter **filters, uint64_t size)
{
    for (uint64_t i = 0; i < size; i++)
        free(filters[i]);
    free(filters);
    return NoError;
}

static int address(uint32_t start, uint32_t end, Address **result)
{
    if (!(*result = malloc(sizeof **result)))
        return NotEnoughMemory;
    (*result)->start = start;
    (*result)->end = end;
    return NoError;
}

int ShieldCreateIpv4Address(uint32_t ip, Address **result) { return address(ip, ip, result); }
int ShieldCreateIpv4AddressRange(uint32_t start, uint32_t end, Address **result) { return address(start, end, result); }
int ShieldCreateIpv4AddressSubnet(uint32_t ip, uint32_t mask, Address **result) { return address(ip & mask, ip | ~mask, result); }
int ShieldFreeAddress(Address *address) { free(address); return NoError; }
