/*
 * Enumerations of the Contracts namespace, with lowercase member names; several share names with
 * the ContractsConverter enums but are separate types, so values pass between them only through
 * explicit conversion. Each member takes an implicit value from 0 in declaration order, so each
 * enum defaults to its first member.
 */
namespace Contracts
{
    public enum NumericOperator
    {
        equal,
        lessThan,
        greaterThan
    }

    public enum AVEngineType
    {
        BitDefender,
        Kaspersky
    }

    public enum LicenseType
    {
        proxy,
        isa,
        Trial,
        Full
    }

    public enum LicensedEdition
    {
        notAvailable,
        webFiltering,
        webSecurity,
        unified
    }

    public enum LicensingStatus
    {
        evaluation,
        active,
        invalid,
        maintenanceExpired,
        evaluationExpired
    }

    public enum BandwidthType
    {
        total,
        downloads,
        uploads
    }

    /// <summary>
    /// Within Contracts this name hides System.DayOfWeek; sunday is 0 and saturday is 6.
    /// </summary>
    public enum DayOfWeek
    {
        sunday,
        monday,
        tuesday,
        wednesday,
        thursday,
        friday,
        saturday
    }

    public enum ScanningEngineType
    {
        GaldeRel,
        Antiphishing
    }

    public enum HttpMethod
    {
        get,
        connect,
        put,
        post
    }

    public enum FinalAction
    {
        none,
        allow,
        block,
        warn
    }

    public enum Scheme
    {
        http,
        https,
        ftp
    }

    /// <summary>
    /// Unlike the converter's StringOperator, it has no Regex member.
    /// </summary>
    public enum StringOperator
    {
        equal,
        beginsWith,
        endsWith
    }

    public enum ThresholdTimeInterval
    {
        minute,
        hour,
        day,
        week,
        month
    }
}
