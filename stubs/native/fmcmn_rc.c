/* Stands in for fmcmn_rc.dll, the native licence-key decoder that BeldaTia.Core (018) calls by
 * P/Invoke (LicensingService, NativeMethods): gfikey_process and gfikey_process2. It holds no key
 * algorithm, so no key decodes: every call answers with an error code of the decoder's
 * errorcodes (landetro/keys/decoder/Reference.cs), and a key is never valid for any product. */
#include <stddef.h>

enum { invalidkey = -3, invalidparams = -5, invalidfunction = -6 };
/* The last member of the decoder's functions enum (fnc_isnfr). */
enum { lastfunction = 13 };

int gfikey_process(const char *key, int productId, int function, int param1, int param2,
                   const char *stringParam)
{
    if (key == NULL)
        return invalidparams;
    if (function < 0 || function > lastfunction)
        return invalidfunction;
    return invalidkey;
}

int gfikey_process2(const char *key, int productId, int function, int param1, int param2,
                    const char *stringParam, char *returnedString, int returnedStringSize)
{
    if (returnedString != NULL && returnedStringSize > 0)
        returnedString[0] = '\0';
    return gfikey_process(key, productId, function, param1, param2, stringParam);
}
