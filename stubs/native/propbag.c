/* Stands in for the MiddleMan's propbag.dll: CreatePropertyHolder hands out a property holder,
 * a COM object (IUnknown and the IPropertyBag Read and Write, of which BeldaTia.MessageCollector's
 * PropertyHolder calls Write) that keeps a copy of each property written to it, name and VARIANT
 * (strings as their own copy), until its last reference is released. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;

typedef struct {
    uint16_t vt;
    uint16_t reserved[3];
    union { int64_t value; wchar16 *bstr; void *pointer[2]; };
} VARIANT;

#define VT_BSTR 8

typedef struct Property {
    struct Property *next;
    wchar16 *name;
    VARIANT value;
} Property;

typedef struct Holder Holder;

typedef struct {
    int32_t (*QueryInterface)(Holder *self, const void *iid, void **object);
    uint32_t (*AddRef)(Holder *self);
    uint32_t (*Release)(Holder *self);
    int32_t (*Read)(Holder *self, const wchar16 *name, VARIANT *value, void *errorLog);
    int32_t (*Write)(Holder *self, const wchar16 *name, const VARIANT *value);
} HolderVtbl;

struct Holder {
    const HolderVtbl *vtbl;
    uint32_t references;
    Property *properties;
};

static size_t length16(const wchar16 *text)
{
    size_t length = 0;
    while (text[length]) length++;
    return length;
}

static wchar16 *copy16(const wchar16 *text, size_t length)
{
    wchar16 *copy = calloc(length + 1, sizeof(wchar16));
    if (copy && text) memcpy(copy, text, length * sizeof(wchar16));
    return copy;
}

static int32_t QueryInterface(Holder *self, const void *iid, void **object)
{
    (void)iid;
    *object = self;
    self->references++;
    return 0;
}

static uint32_t AddRef(Holder *self)
{
    return ++self->references;
}

static uint32_t Release(Holder *self)
{
    if (--self->references > 0) return self->references;
    while (self->properties) {
        Property *property = self->properties;
        self->properties = property->next;
        if (property->value.vt == VT_BSTR) free(property->value.bstr);
        free(property->name);
        free(property);
    }
    free(self);
    return 0;
}

/* Nothing reads through the holder: Read holds its place in the IPropertyBag table. */
static int32_t Read(Holder *self, const wchar16 *name, VARIANT *value, void *errorLog)
{
    (void)self; (void)name; (void)value; (void)errorLog;
    return 0x80004001; /* E_NOTIMPL */
}

/* A property written again replaces the earlier value. */
static int32_t Write(Holder *self, const wchar16 *name, const VARIANT *value)
{
    if (!name || !value) return 0x80070057; /* E_INVALIDARG */
    Property *property;
    for (property = self->properties; property; property = property->next)
        if (length16(property->name) == length16(name) && !memcmp(property->name, name, length16(name) * 2)) break;
    if (!property) {
        property = calloc(1, sizeof(Property));
        property->name = copy16(name, length16(name));
        property->next = self->properties;
        self->properties = property;
    } else if (property->value.vt == VT_BSTR) {
        free(property->value.bstr);
    }
    property->value = *value;
    if (value->vt == VT_BSTR)
        /* a BSTR holds its length in bytes just before its characters */
        property->value.bstr = copy16(value->bstr, value->bstr ? ((uint32_t *)value->bstr)[-1] / 2 : 0);
    return 0;
}

static const HolderVtbl holderVtbl = { QueryInterface, AddRef, Release, Read, Write };

uint32_t CreatePropertyHolder(Holder **holder)
{
    *holder = calloc(1, sizeof(Holder));
    if (!*holder) return 0x8007000E; /* E_OUTOFMEMORY */
    (*holder)->vtbl = &holderVtbl;
    (*holder)->references = 1;
    return 0;
}
