/*
 * Keeps the patch history. It adds patches, lists the ones to apply and answers, for each patch,
 * whether it failed to apply, was not downloaded or has its dependencies applied. It updates
 * status or failure reason by patch Guid and holds the patch manager settings, and SaveData is a
 * separate call.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IPatchesHistoryData
    {
        void AddPatch(Patch patch);

        List<Patch> GetPatchesToApply();

        bool IsPatchFailedToApply(Patch patch);

        bool IsPatchNotDownloaded(Patch patch);

        PatchManagerSettings PatchManagerSettings { get; }

        void SaveData();

        void SetApplyFailedReason(Guid patchId, string reason);

        void UpdatePatchManagerSettings(PatchManagerSettings newSettings);

        void UpdatePatchStatus(Guid patchId, PatchStatus newStatus);

        bool ArePatchDependenciesApplied(Patch patch);
    }
}
