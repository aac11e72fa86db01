/*
 * Reads the scheme from the whole URL pattern rather than from one part, and contributes it only
 * to the contract condition, as a SchemeCondition. Its request filter methods are empty, so a
 * scheme never reaches a RequestFilter.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class SchemeCondition : UriComponentCondition
    {
        private Contracts.Scheme? scheme;

       

        public SchemeCondition(string url)
            : base(url)
        {
            this.scheme = GetScheme(url);
            // Replaces the base test on the URL text: a URL without a recognised scheme is empty
            // even when the text is not.
            this.IsEmpty = !scheme.HasValue;
        }

        public override void AddProtectorConditionToParent(Contracts.Condition parentCondition)
        {
            if (scheme.HasValue)
            {
                parentCondition.SchemeCondition = new Contracts.SchemeCondition() { Scheme = scheme.Value };
            }
        }

        public override void AddRemoteConditionToParent(BeldaTia.Common.Data.RequestFilter parentFilter)
        {

        }

        public override void InitializeRemoteParentIfNeeded(BeldaTia.Common.Data.RequestFilter parentFilter)
        {

        }

        public static Contracts.Scheme? GetScheme(string url)
        {
            if (url.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
            {
                return Contracts.Scheme.http;
            }
            if (url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
            {
                return Contracts.Scheme.https;
            }
            if (url.StartsWith("ftp://", StringComparison.InvariantCultureIgnoreCase))
            {
                return Contracts.Scheme.ftp;
            }
            return null;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
        }
    }
}
