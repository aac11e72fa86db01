/*
 * Contract enums for the scanning engines and licensing: which engine, its running state, which
 * engine or licence status is reported, and the licence state and its detail kinds. A plain
 * CallHomeType enum, outside the contract, lists call-home reasons. The types hold no code.
 * Nothing in code links an EngineType member to its EngineStatusType entries beyond shared names,
 * so adding an engine means extending both.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Without explicit values or contract attributes, members take 0 to 5 from declaration order,
    /// so inserting one shifts every later number.
    /// </summary>
    public enum CallHomeType
    {
        CheckForUpdated,
        CheckForNewBuilds,
        Install,
        Uninstall,
        LicenseKeyChange,
        BuyNow
    }
        
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineStatus : int
    {
        [EnumMember]
        Off = 0,
        
        [EnumMember]
        On = 1,
        
        [EnumMember]
        Updating = 2,

        [EnumMember]
        Unavailable = 3
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 is no member; a field never set reads as 0,
    /// which Enum.IsDefined rejects.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType : int
    {
        [EnumMember]
        BitDefender = 1,
        
        [EnumMember]
        Kaspersky = 2,
        
        [EnumMember]
        Vipre = 3,

        [EnumMember]
        BrightCloud = 4,

        [EnumMember]
        AntiPhishing = 5,

        [EnumMember]
        GaldeRel = 6,

        [EnumMember]
        InstantMessaging = 7,

        [EnumMember]
        StreamingMedia = 8,

        [EnumMember]
        Patch = 9,

        [EnumMember]
        WebGrade = 10,

        [EnumMember]
        CLNetEngine = 11,

        [EnumMember]
        PhpEngine = 12,

        [EnumMember]
        GenXALLModeDetection = 13,

        [EnumMember]
        GenXSQLiEngine = 14,

        [EnumMember]
        GenXXSSEngine = 15,

        [EnumMember]
        ActEngine = 16,

        [EnumMember]
        Sophos = 17,

        [EnumMember]
        ZeroDayApi = 18,

        [EnumMember]
        Filter = 19,

        [EnumMember]
        MaliciousControl = 20,

        [EnumMember]
        Malware = 21,

        // Names the licensing reads; not on the wire.
        GSafe = AntiPhishing
    }

    /// <summary>
    /// Entries 1 to 4 are general status and 5 to 8 licence status for the first four engines, in
    /// the same order. From 9 on, each engine has a general and a license pair, with general = 7 +
    /// 2k for the k-th pair; GaldeRel is k = 2, giving 11 and 12.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineStatusType : int
    {
        [EnumMember]
        BitDefenderGeneralStatus = 1,

        [EnumMember]
        KasperskyGeneralStatus = 2,

        [EnumMember]
        VipreGeneralStatus = 3,

        [EnumMember]
        BrightCloudStatus = 4,


        [EnumMember]
        BitDefenderLicenceStatus = 5,

        [EnumMember]
        KasperskyLicenceStatus = 6,

        [EnumMember]
        VipreLicenceStatus = 7,

        [EnumMember]
        BrightCloudLicenceStatus = 8,

        [EnumMember]
        AntiPhishingGeneralStatus = 9,

        [EnumMember]
        AntiPhishingLicenseStatus = 10,

        [EnumMember]
        GaldeRelGeneralStatus = 11,

        [EnumMember]
        GaldeRelLicenseStatus = 12,

        [EnumMember]
        InstantMessagingGeneralStatus = 13,

        [EnumMember]
        InstantMessagingLicenseStatus = 14,

        [EnumMember]
        StreamingMediaGeneralStatus = 15,

        [EnumMember]
        StreamingMediaLicenseStatus = 16
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LicensingStatus : int
    {
        [EnumMember]
        Evaluation = 0,
        
        [EnumMember]
        Active = 1,
        
        [EnumMember]
        CheckFailed = 2,
        
        [EnumMember]
        MaintenanceExpired = 3,
        
        [EnumMember]
        ExpiredEvaluation = 4,
        
        [EnumMember]
        DifferentVersion = 5,
        
        [EnumMember]
        DifferentEdition = 6,

        // Names the core licensing reads; not on the wire.
        LicValid = Active,
        Ok = Active,
        /// <summary>
        /// Invalid and NoKeyFound both parse to CheckFailed, so once read they cannot be told
        /// apart.
        /// </summary>
        Invalid = CheckFailed,
        NoKeyFound = CheckFailed,
        Expired = MaintenanceExpired,
        LicenseAndPEExpired = ExpiredEvaluation,
        LicInvalidVersion = DifferentVersion,
        LicInvalidEdition = DifferentEdition
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LicensingStatusType : int
    {
        /// <summary>
        /// Starts at 1 like EngineType; UsersLicensed and UsersDetected below are only second names
        /// for 3 and 4.
        /// </summary>
        [EnumMember]
        LicenseStatus = 1,
        
        [EnumMember]
        MaintenanceAgreement = 2,
        
        [EnumMember]
        LicensedUsers = 3,
        
        [EnumMember]
        DetectedUsers = 4,
        
        [EnumMember]
        NotUsed = 5,

        // Names read by the call-home telemetry; not on the wire.
        UsersLicensed = LicensedUsers,
        UsersDetected = DetectedUsers
    }
}
