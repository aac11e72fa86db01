/*
 * Maps each System.DayOfWeek value to the matching Contracts.DayOfWeek member. The lookup table is
 * built once, when the static class is first used, and Convert reads from it.
 */
using System;
using System.Collections.Generic;
using Contracts;
using DayOfWeek = System.DayOfWeek;

namespace BeldaTia.FilterComm.ContractsConverter
{
    static class DayOfWeekConverter
    {
        private static readonly Dictionary<DayOfWeek, Contracts.DayOfWeek> converter = CreateConverter();

        private static Dictionary<DayOfWeek, Contracts.DayOfWeek> CreateConverter()
        {
            return new Dictionary<DayOfWeek, Contracts.DayOfWeek>
            {
                {DayOfWeek.Sunday, Contracts.DayOfWeek.sunday},
                {DayOfWeek.Monday, Contracts.DayOfWeek.monday},
                {DayOfWeek.Tuesday, Contracts.DayOfWeek.tuesday},
                {DayOfWeek.Wednesday, Contracts.DayOfWeek.wednesday},
                {DayOfWeek.Thursday, Contracts.DayOfWeek.thursday},
                {DayOfWeek.Friday, Contracts.DayOfWeek.friday},
                {DayOfWeek.Saturday, Contracts.DayOfWeek.saturday},
            };
        }

        public static Contracts.DayOfWeek Convert(DayOfWeek day)
        {
            // The table keys all seven system days, so any defined day resolves. An undefined enum
            // value would make the indexer throw KeyNotFoundException.
            return converter[day];
        }
    }
}
