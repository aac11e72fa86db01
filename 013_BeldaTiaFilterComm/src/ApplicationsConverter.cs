/*
 * Maps each Application to a contract ApplicationDescription with its GUID string and name; the
 * mapping is lazy, so nothing is converted until the result is enumerated, and each enumeration
 * converts again.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm
{
    internal class ApplicationsConverter
    {
        public static IEnumerable<Contracts.ApplicationDescription> ConvertApplications(IEnumerable<Application> input)
        {
            foreach (var application in input)
            {
                yield return new Contracts.ApplicationDescription()
                {
                    GUID = application.GUIDString,
                    Name = application.Name
                };
            }
        }
    }
}
