/*
 * Contract that returns search-terms settings as a sequence of engine settings.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface ISearchTermsSettings
    {
        IEnumerable<SearchTermsEngineSetting> GetSearchTermsSettings();
    }
}
