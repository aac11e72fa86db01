/*
 * Enums that pick the outer aggregate and the inner formula SqlSelect builds for an Aggregator
 * column; Identity and None each leave the column name unchanged.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public enum AggregatorType
    {
        Identity,
        Sum,
        Count,
        BigCount,
        Average,
        Max,
        Min
    }

    public enum FormulaType
    {
        None,
        IifEqual,
        IifLessThan,
        IifGraterThan,
        Case,
        Nullif,
        Distinct,
        ExtractDate,
        ExtractTime,
        ExtractYear,
        ExtractMonth,
        ExtractWeek,
        ExtractYearday,
        ExtractHour,
        ExtractMinute,
        DateDiffMinute,
        StrCat
    }
}
