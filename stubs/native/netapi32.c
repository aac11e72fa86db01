/* Stand-in for Netapi32.dll: NetGetJoinInformation and NetApiBufferFree, as called by 001
 * BeldaTia.CallHome (TelemetryDataProvider.GetJoinStatus). The local machine counts as joined to
 * a domain when the kernel holds a domain name (getdomainname, as set by `domainname`), else it is
 * in the workgroup WORKGROUP. The name is handed out in a buffer of UTF-16 characters that
 * NetApiBufferFree releases. Only the local machine (server NULL) is answered. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { NetSetupUnknownStatus, NetSetupUnjoined, NetSetupWorkgroupName, NetSetupDomainName };
enum { NERR_Success = 0, ERROR_NOT_SUPPORTED = 50, ERROR_NOT_ENOUGH_MEMORY = 8 };

int NetGetJoinInformation(const uint16_t *server, uint16_t **name, int *status)
{
    char domain[256] = "";
    size_t i, length;

    *name = NULL;
    *status = NetSetupUnknownStatus;
    if (server != NULL)
        return ERROR_NOT_SUPPORTED;
    if (getdomainname(domain, sizeof domain - 1) == 0 && domain[0] != '\0' && strcmp(domain, "(none)") != 0)
        *status = NetSetupDomainName;
    else {
        strcpy(domain, "WORKGROUP");
        *status = NetSetupWorkgroupName;
    }
    length = strlen(domain);
    *name = malloc((length + 1) * sizeof **name);
    if (*name == NULL)
        return ERROR_NOT_ENOUGH_MEMORY;
    for (i = 0; i <= length; i++)
        (*name)[i] = (unsigned char)domain[i];
    return NERR_Success;
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return NERR_Success;
}
