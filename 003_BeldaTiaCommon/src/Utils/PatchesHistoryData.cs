/*
 * Keeps the history of downloaded and applied patches in memory. The history is loaded once from
 * an XML file by a data-contract serializer at construction and written back only by SaveData.
 * Patches are matched by Id: AddPatch inserts or overwrites an entry, the status setters change a
 * single entry, and the query methods decide which patches still need applying. Deciding whether
 * to retry a failed patch also reads a server copy of the patch list stored beside the history
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Utils
{
    public class PatchesHistoryData : IPatchesHistoryData
    {
        private string patchesDataFilePath;
        private PatchesUpdateInfo patchesData;
        private ISerializer<PatchesUpdateInfo> serializer;
        private string installPath;

        public PatchManagerSettings PatchManagerSettings
        {
            get
            {
                return patchesData.PatchManagerSettings;
            }
        }

        public PatchesHistoryData()
        {
            // The default constructor finds the install folder through a registry value and uses
            // the history file in its Updates\Patches subfolder.
            installPath = new RegistryHelper().GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "Path");
            patchesDataFilePath = Path.Combine(installPath, "Updates\\Patches", "PatchHistoryData.xml");
            serializer = new DataContractSerializerUtility<PatchesUpdateInfo>();
            patchesData = serializer.Deserialize(patchesDataFilePath);
        }

        public PatchesHistoryData(string downloadFolderPath)
        {
            // Here the history file is expected directly inside the given download folder, and
            // installPath stays unset.
            patchesDataFilePath = Path.Combine(downloadFolderPath, "PatchHistoryData.xml");
            serializer = new DataContractSerializerUtility<PatchesUpdateInfo>();
            patchesData = serializer.Deserialize(patchesDataFilePath);
        }

        public void SaveData()
        {
            serializer.Serialize(patchesData, patchesDataFilePath);
        }

        public void AddPatch(Patch patch)
        {
            // An existing entry is updated in place rather than replaced, so any code holding that
            // Patch object sees the new values.
            Patch currentPatch = patchesData.Patches.FirstOrDefault(p => Equals(p.Id, patch.Id));
            if (currentPatch.IsNull())
            {
                patchesData.Patches.Add(patch);
            }
            else
            {
                currentPatch.CheckSum = patch.CheckSum;
                currentPatch.Id = patch.Id;
                currentPatch.Status = patch.Status;
                // Dependencies are copied into a new list, so later edits to the caller's list do
                // not reach the history.
                currentPatch.Dependencies = patch.Dependencies.IsNull() ? null : new List<Guid>(patch.Dependencies);
                currentPatch.FailedStatusReason = patch.FailedStatusReason;
                currentPatch.PatchDate = patch.PatchDate;
                currentPatch.PatchSize = patch.PatchSize;
                currentPatch.PatchDescription = patch.PatchDescription;
                currentPatch.PatchFileName = patch.PatchFileName;
                currentPatch.PatchManagerMinRequiredVersion = patch.PatchManagerMinRequiredVersion;
                currentPatch.TargetProductBuildNumber = patch.TargetProductBuildNumber;
                currentPatch.TargetVersionType = patch.TargetVersionType;
            }
        }

        public void UpdatePatchManagerSettings(PatchManagerSettings newSettings)
        {
            // A new settings object is stored, so the caller's instance is not shared with the
            // history.
            patchesData.PatchManagerSettings = new PatchManagerSettings
            {
                Checksum = newSettings.Checksum,
                Id = newSettings.Id,
                Version = newSettings.Version
            };
        }

        public bool IsPatchNotDownloaded(Patch patch)
        {
            Patch currentPatch = patchesData.Patches.FirstOrDefault(p => Equals(p.Id, patch.Id));
            // Any recorded entry counts as downloaded, whatever its status.
            return currentPatch.IsNull();

        }

        public bool IsPatchFailedToApply(Patch patch)
        {
            Patch currentPatch = patchesData.Patches.FirstOrDefault(p => Equals(p.Id, patch.Id));
            // The dependency check uses the stored entry's dependencies, not those of the patch
            // passed in.
            return currentPatch.IsNotNull() && currentPatch.Status == PatchStatus.ApplyFailed && ArePatchDependenciesApplied(currentPatch);

        }

        public bool ArePatchDependenciesApplied(Patch patch)
        {
            // Null or empty dependencies count as satisfied.
            if (patch.Dependencies.IsNullOrEmpty())
            {
                return true;
            }

            foreach (Guid dependencyId in patch.Dependencies)
            {
                Patch currentPatch = patchesData.Patches.FirstOrDefault(p => Equals(p.Id, dependencyId));
                // For example, with dependencies A and B where A is Applied and B is only
                // Downloaded, the result is false. A dependency missing from the history also
                // gives false.
                if (currentPatch.IsNull() || currentPatch.Status != PatchStatus.Applied)
                {
                    return false;
                }
            }

            return true;
        }

        public List<Patch> GetPatchesToApply()
        {
            int patchManagerVersion = patchesData.PatchManagerSettings.Version;
            // For example, with manager version 3, a Downloaded patch that needs version 4 is left
            // out. The remaining patches are returned oldest PatchDate first.
            return patchesData.Patches.Where(p =>
                                             ShouldPatchBeApplied(p) && p.PatchManagerMinRequiredVersion <= patchManagerVersion)
                                             .OrderBy(p => p.PatchDate)
                                             .ToList();
        }

        public void UpdatePatchStatus(Guid patchId, PatchStatus newStatus)
        {
            // First throws InvalidOperationException when no entry has this id. The new status
            // stays in memory until SaveData is called.
            Patch patch = patchesData.Patches.First(p => Equals(p.Id, patchId));
            patch.Status = newStatus;
        }

        public void SetApplyFailedReason(Guid patchId, string reason)
        {
            // As with the status, an unknown id throws, and the reason is kept only in memory
            // until SaveData is called.
            Patch patch = patchesData.Patches.First(p => Equals(p.Id, patchId));
            patch.FailedStatusReason = reason;
        }

        private bool ShouldPatchBeApplied(Patch patch)
        {
            // A failed patch is retried only while the server list still contains it.
            return patch.Status == PatchStatus.Downloaded ||
                (patch.Status == PatchStatus.ApplyFailed && IsPatchStillAvailableOnServer(patch));
        }

        private bool IsPatchStillAvailableOnServer(Patch patch)
        {
            string dataFile = Path.Combine(Path.GetDirectoryName(patchesDataFilePath), "BeldaTiaPatchesUpdateInfo.xml.server");
            // The server file is deserialized again on every call, so once for each failed patch
            // that is checked.
            PatchesUpdateInfo serverPatchesData = serializer.Deserialize(dataFile);
            // A null result is treated as the patch not being available.
            if (serverPatchesData.IsNull())
            {
                return false;
            }
            foreach (Patch p in serverPatchesData.Patches)
            {
                if (Equals(p.Id, patch.Id))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
