/*
 * Turns one URL pattern into both output forms by splitting it into host, path, query and scheme
 * conditions. Wildcards are first swapped for a placeholder so the text can be parsed by Uri, and
 * each extracted part gets the wildcard back before it is wrapped. For the contract form all four
 * parts write into one shared condition; for the request filter form only host, path and query are
 * combined under an AndCondition. A pattern that cannot be parsed as an absolute URI makes the
 * constructor throw FilterDataConversionException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class UriCondition : Condition
    {
        private string decodedUrl;
        private Contracts.Condition result;
        private RequestFilter resultFilter;
        private UriWildCardConverter wildCardConverter;
        private List<UriSubCondition> subConditions;
        private AndCondition parentRemoteCondition;
        private List<Condition> remoteSubConditions;

        public UriCondition(string url)
        {
            this.IsEmpty = string.IsNullOrEmpty(url);
            this.result = CreateEmptyCondition();
            resultFilter = CreateEmptyRequestFilter();
            parentRemoteCondition = new AndCondition();
            wildCardConverter = new UriWildCardConverter(Constants.WildCardPlaceHolder);
            // Must come before InitializeUriSubConditions, which parses decodedUrl.
            this.decodedUrl = wildCardConverter.ReplaceWildCards(url);
            this.InitializeUriSubConditions();
        }
        private void InitializeUriSubConditions()
        {
            this.subConditions = new List<UriSubCondition>();
            this.remoteSubConditions = new List<Condition>();
            var uri = DecodeUri();
            DomainSubConditon domain = new DomainSubConditon(wildCardConverter.ReplaceWildCardsPlaceHolder(uri.Host));
            PathSubCondition path = new PathSubCondition(wildCardConverter.ReplaceWildCardsPlaceHolder(uri.LocalPath));
            // Uri.Query keeps its leading '?', so "a.com/p?x=1" yields the query text "x=1"; no
            // query gives an empty string and so an empty QuerySubcondition.
            QuerySubcondition query = new QuerySubcondition(wildCardConverter.ReplaceWildCardsPlaceHolder(RemoveQuestionMark(uri.Query)));
            subConditions.Add(domain);
            subConditions.Add(path);
            subConditions.Add(query);
            // The scheme is read from decodedUrl, not from the parsed Uri, so a pattern without a
            // scheme gets no scheme condition even though http is added for parsing.
            subConditions.Add(new SchemeCondition(decodedUrl));
            remoteSubConditions.Add(domain);
            remoteSubConditions.Add(path);
            remoteSubConditions.Add(query);
        }
        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            // Each part sets only its own field on this one condition, and empty parts leave
            // theirs unset; the scheme part is in subConditions but not in remoteSubConditions.
            var result = CreateEmptyCondition();
            foreach (var subCondition in subConditions)
            {
                subCondition.AddProtectorConditionToParent(result);
            }
            allConditions.Add(result);
            return result.Id;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            // A new AndCondition on each call, so calling again does not add the parts twice to
            // the same AndCondition.
            parentRemoteCondition = new AndCondition();
            foreach (var uriSubCondition in remoteSubConditions)
            {
                parentRemoteCondition.Add(uriSubCondition);
            }
            parentRemoteCondition.AddToRemoteCondition(parentFilter);
        }

        private Uri DecodeUri()
        {
            var absoluteUrl = GetAbsoluteUrl(decodedUrl);
            Uri uri;
            // Only an absolute Uri is accepted, so an odd pattern fails with the conversion
            // exception rather than later when Host or LocalPath is read.
            var canCrack = Uri.TryCreate(absoluteUrl, UriKind.Absolute, out uri);
            ValidateCanCrack(canCrack, absoluteUrl);
            return uri;
        }
        private static string BuildAbsoluteUrlWithDefaultScheme(string partialUrl)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("http://");
            builder.Append(partialUrl);
            return builder.ToString();
        }
        private static string GetAbsoluteUrl(string url)
        {
            var scheme = SchemeCondition.GetScheme(url);
            return scheme.HasValue ? url : BuildAbsoluteUrlWithDefaultScheme(url);
        }
        private static string RemoveQuestionMark(string query)
        {
            if (query.StartsWith("?", StringComparison.InvariantCultureIgnoreCase))
            {
                return query.Substring(1);
            }
            return query;
        }
        private static void ValidateCanCrack(bool canCrack, string url)
        {
            if (!canCrack)
            {
                throw new FilterDataConversionException(string.Format("unable to crack url condition: {0}", url));
            }
        }
    }
}
