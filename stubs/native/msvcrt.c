/* Stand-in for msvcrt.dll's memcpy_s, as called by 019 Authenticators (NegotiateAuthenticator
 * growing its buffer): libc's memcpy behind the checks of memcpy_s. Sizes are 32-bit, as the
 * library (built for 32-bit Windows) passes them. */
#include <errno.h>
#include <stdint.h>
#include <string.h>

int memcpy_s(void *dest, uint32_t destSize, const void *src, uint32_t count)
{
    if (count == 0) return 0;
    if (dest == NULL) return EINVAL;
    if (src == NULL || destSize < count) {
        memset(dest, 0, destSize);
        return src == NULL ? EINVAL : ERANGE;
    }
    memcpy(dest, src, count);
    return 0;
}
