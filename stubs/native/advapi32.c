/* Stand-in for advapi32.dll: BuildTrusteeWithSid and GetEffectiveRightsFromAcl, as called by 005
 * BeldaTia.AccessControl (Authorization) to learn whether a rule's access list names a user's SID.
 * The trustee refers to the caller's SID as Windows does; the rights are worked out from the
 * binary access list the caller passes (ACL header, then ACEs in order): an access-allowed entry
 * grants its mask bits not yet denied, an access-denied entry denies its bits not yet granted.
 * An entry counts when its SID is the trustee's own; the groups a SID belongs to are not known
 * here. Mapped from advapi32.dll by BeldaTia.AccessControl.dll.config. */
#include <stdint.h>
#include <string.h>

#define ACCESS_ALLOWED_ACE_TYPE 0
#define ACCESS_DENIED_ACE_TYPE 1
#define TRUSTEE_IS_SID 0
#define ERROR_INVALID_PARAMETER 87

typedef struct trustee {
    struct trustee *pMultipleTrustee;
    int32_t MultipleTrusteeOperation;
    int32_t TrusteeForm;
    int32_t TrusteeType;
    void *ptstrName;
} TRUSTEE;

/* A SID: revision, sub-authority count, 6 bytes of authority, 4 bytes per sub-authority. */
static size_t sidLength(const uint8_t *sid)
{
    return 8 + 4 * (size_t)sid[1];
}

void BuildTrusteeWithSid(TRUSTEE *pTrustee, void *pSid)
{
    pTrustee->pMultipleTrustee = NULL;
    pTrustee->MultipleTrusteeOperation = 0; /* NO_MULTIPLE_TRUSTEE */
    pTrustee->TrusteeForm = TRUSTEE_IS_SID;
    pTrustee->TrusteeType = 0;              /* TRUSTEE_IS_UNKNOWN */
    pTrustee->ptstrName = pSid;
}

uint32_t GetEffectiveRightsFromAcl(const uint8_t *pacl, TRUSTEE *pTrustee, uint32_t *pAccessRights)
{
    if (pacl == NULL || pTrustee == NULL || pAccessRights == NULL || pTrustee->TrusteeForm != TRUSTEE_IS_SID)
        return ERROR_INVALID_PARAMETER;
    const uint8_t *sid = pTrustee->ptstrName;
    uint16_t aclSize, aceCount;
    memcpy(&aclSize, pacl + 2, 2);
    memcpy(&aceCount, pacl + 4, 2);
    uint32_t granted = 0, denied = 0;
    const uint8_t *ace = pacl + 8;
    for (uint16_t i = 0; i < aceCount && ace + 8 <= pacl + aclSize; i++) {
        uint16_t aceSize;
        uint32_t mask;
        memcpy(&aceSize, ace + 2, 2);
        memcpy(&mask, ace + 4, 4);
        const uint8_t *aceSid = ace + 8;
        if (sidLength(aceSid) == sidLength(sid) && memcmp(aceSid, sid, sidLength(sid)) == 0) {
            if (ace[0] == ACCESS_ALLOWED_ACE_TYPE)
                granted |= mask & ~denied;
            else if (ace[0] == ACCESS_DENIED_ACE_TYPE)
                denied |= mask & ~granted;
        }
        ace += aceSize;
    }
    *pAccessRights = granted;
    return 0;
}
