/*
 * Turns a contracts LicenseInformation into a LicensingInformation. The constructor fills one
 * target object member by member through the Convert and Set helpers, and the static Convert wraps
 * that and hands back the target. Enum values go through static lookup tables built once per type.
 * Timestamps are read as seconds past the epoch field. Optional fields are read only when their
 * isset flag is on, and a default is used otherwise.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{

    public class LicenseInformationConverter
    {
        /// <summary>
        /// Built once when the type loads. A contracts edition with no entry here makes
        /// ConvertEdition throw KeyNotFoundException.
        /// </summary>
        static Dictionary<Contracts.LicensedEdition, Edition> editionConversions = CreateEditionConversions();

        static Dictionary<Contracts.LicensingStatus, LicensingStatus> statusConversions = CreateStatusConversions();

        /// <summary>
        /// Reference point for every timestamp in this class. This DateTime constructor gives kind
        /// Unspecified, so converted dates carry no time zone.
        /// </summary>
        static System.DateTime epoch = new System.DateTime (1970, 1, 1);

        /// <summary>
        /// The object the helpers fill in. Each converter instance builds one, and Convert returns
        /// it.
        /// </summary>
        LicensingInformation target = new LicensingInformation ();

        public LicenseInformationConverter (Contracts.LicenseInformation info)
        {
            // Each helper writes its own members of target. Status and edition run first, so an
            // unmapped enum value throws before the rest is converted.
            ConvertStatus (info.Status);
            ConvertEdition (info.Edition);
            ConvertEvaluationStatus (info.EvaluationStatus);
            ConvertLimitations (info.Limitations);
            ConvertMaintenanceStatus (info.MaintenanceStatus);
            // An unset purchase date falls back to 0, which makes PurchaseDate equal the epoch
            // itself. Unset grace-period and NFR flags become false.
            ConvertPurchaseInformation (info.__isset.purchaseDate ? info.PurchaseDate : 0L);
            SetIsInGracePeriod (info.__isset.isInGracePeriod ? info.IsInGracePeriod : false);
            SetIsNfr (info.__isset.isNfr ? info.IsNfr : false);
        }

        public static LicensingInformation Convert (Contracts.LicenseInformation info)
        {
            var c = new LicenseInformationConverter (info);
            return c.target;
        }

        static Dictionary<Contracts.LicensedEdition, BeldaTia.Common.Data.Edition> CreateEditionConversions ()
        {
            return new Dictionary<Contracts.LicensedEdition, Edition> {
                {Contracts.LicensedEdition.notAvailable, Edition.NotAvailable },
                {Contracts.LicensedEdition.webFiltering, Edition.WebFiltering },
                {Contracts.LicensedEdition.webSecurity, Edition.WebSecurity },
                {Contracts.LicensedEdition.unified, Edition.Unified },
        };
        }

        static Dictionary<Contracts.LicensingStatus, LicensingStatus> CreateStatusConversions ()
        {
            return new Dictionary<Contracts.LicensingStatus, LicensingStatus> ()
           {
                {Contracts.LicensingStatus.active, BeldaTia.Common.Data.LicensingStatus.Active },
                {Contracts.LicensingStatus.evaluation,BeldaTia.Common.Data.LicensingStatus.Evaluation },
                {Contracts.LicensingStatus.evaluationExpired,BeldaTia.Common.Data.LicensingStatus.ExpiredEvaluation },
                {Contracts.LicensingStatus.maintenanceExpired,BeldaTia.Common.Data.LicensingStatus.MaintenanceExpired },
                {Contracts.LicensingStatus.invalid,BeldaTia.Common.Data.LicensingStatus.Invalid },
            };
        }

        void ConvertEdition (Contracts.LicensedEdition licensedEdition)
        {
            this.target.Edition = editionConversions [licensedEdition];
        }

        /// <summary>
        /// Builds one flag per engine type. A null status object or an unset field gives false, so
        /// a null status yields false for every engine except GSafe, which is always true. Malware
        /// reads the malicious-control flag, the same flag MaliciousControl uses.
        /// </summary>
        Dictionary<EngineType, bool> ConvertEnginesState (Contracts.EnginesLicensedStatus status)
        {
            var statusMapSpecified = status != null;
            var enginesState = new Dictionary<EngineType, bool> () {
                { EngineType.WebGrade, statusMapSpecified && status.__isset.webCategorizationIsEnabled && status.WebCategorizationIsEnabled},
                { EngineType.MaliciousControl, statusMapSpecified && status.__isset.maliciousControlIsEnabled && status.MaliciousControlIsEnabled},
                { EngineType.Malware, statusMapSpecified && status.__isset.maliciousControlIsEnabled && status.MaliciousControlIsEnabled},
                { EngineType.BitDefender, statusMapSpecified && status.__isset.bitdefenderIsEnabled && status.BitdefenderIsEnabled},
                { EngineType.Kaspersky, statusMapSpecified && status.__isset.kasperskyIsEnabled && status.KasperskyIsEnabled},
                { EngineType.GSafe, true},
            };
            return enginesState;
        }

        void ConvertEvaluationStatus (Contracts.EvaluationInformation evaluationInformation)
        {
            // A null input skips this step, so EvaluationStatus keeps whatever value a new
            // LicensingInformation starts with.
            if (evaluationInformation == null) {
                return;
            }
            target.EvaluationStatus = new EvaluationStatus {
                IsExpired = evaluationInformation.IsExpired,
                EvaluationDaysPassed = evaluationInformation.DaysPassed,
                TotalEvaluationDays = evaluationInformation.EvaluationDays,
            };
        }

        void ConvertLimitations (Contracts.LicenseLimitations licenseLimitations)
        {
            // Limitations are always replaced. The engine map comes from ConvertEnginesState,
            // which accepts a null EnginesStatus.
            target.Limitations = new LicensingLimitations {
                IsUnlimited = licenseLimitations.IsUnlimited,
                UsersCount = licenseLimitations.UsersCount,
                EnginesState = ConvertEnginesState (licenseLimitations.EnginesStatus),
            };
        }

        void ConvertMaintenanceStatus (Contracts.MaintenanceInformation maintenanceInformation)
        {
            // As with evaluation data, a null input leaves Maintenance unset.
            if (maintenanceInformation == null) {
              return;
            }

            target.Maintenance = new MaintenanceInformation {
                HasMaintenance = maintenanceInformation.HasMaintenance,
                IsExpired = maintenanceInformation.IsExpired,
                ExpirationDate = epoch.AddSeconds (maintenanceInformation.ExpirationDate),
            };
        }

        void ConvertPurchaseInformation (long purchaseTime)
        {
            
            // The value is seconds past the epoch. For example, 86400 gives a date one day after
            // it, and the ExpirationDate above is converted the same way.
            target.PurchaseDate = epoch.AddSeconds (purchaseTime);
        }

        void ConvertStatus (Contracts.LicensingStatus licensingStatus)
        {
            // Throws KeyNotFoundException for a contracts status that has no entry in
            // statusConversions.
            target.Status = statusConversions [licensingStatus];
        }

        void SetEmptyLimitations ()
        {
            target.Limitations = new LicensingLimitations {
                IsUnlimited = false,
                UsersCount = 0,
            };
        }

        void SetIsInGracePeriod (bool isGracePeriod)
        {
            this.target.IsInGracePeriod = isGracePeriod;
        }

        void SetIsNfr (bool isNfr)
        {
            this.target.IsNFRKey = isNfr;
        }
    }
}
