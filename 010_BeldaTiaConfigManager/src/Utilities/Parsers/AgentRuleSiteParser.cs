using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BeldaTia.ConfigManager.Utilities.Parsers
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// A class for parsing a site value to return <see cref="RequestFilter"/> in GPO WebFiltering policies.
    /// </summary>
    public static class AgentRuleSiteParser
    {
        private static readonly string uriSchemeHttpStart = string.Format("{0}{1}", Uri.UriSchemeHttp, Uri.SchemeDelimiter);
        private static readonly string uriSchemeHttpsStart = string.Format("{0}{1}", Uri.UriSchemeHttps, Uri.SchemeDelimiter);
        private const string emptyPath = "/";

        /// <summary>
        /// Returns the <see cref="RequestFilter"/> when parsing a site value.
        /// </summary>
        /// <param name="site">The site value in URL format i.e http://www.google.com.
        /// Someone could also enter without the scheme i.e. www.google.com.</param>
        /// <returns>A <see cref="RequestFilter"/> with domains, paths, queries set accordingly.</returns>
        public static RequestFilter ParseSite(string site)
        {
            var uri = GetParsingSiteUri(site);

            // A leading asterisk marks the rule as a wildcard domain match; every other value
            // matches the host exactly. The asterisk itself is stripped later, so only this flag
            // carries the intent.
            var firstCharacterOperator = site.StartsWith(Constants.UriWildcard) ? StringOperator.EndsWith : StringOperator.Equal;

            // Website value must have a domain portion
            return new RequestFilter
                       {
                           Domains = GetDomainCondition(uri, firstCharacterOperator),
                           Paths = GetPathCondition(uri),
                           Queries = GetQueryCondition(uri),
                       };
        }

        /// <summary>
        /// Returns a valid Uri based on the site value.
        /// </summary>
        /// <param name="site">The site value in URL format i.e http://www.google.com.
        /// Someone could also enter without the scheme i.e. www.google.com.</param>
        /// <returns>A valid <see cref="Uri"/> based on the value of the site.</returns>
        private static Uri GetParsingSiteUri(string site)
        {
            var sb = new StringBuilder(site);
            var word = sb.ToString();

            // Uri does not accept a leading wildcard or subdomain separator,
            // so trim them from the value.
            if (word.StartsWith(Constants.UriWildcard))
            {
                // Only one leading asterisk is removed, and only before the dot check, so
                // "*.example.com" becomes "example.com" after both steps. A value of "**x" would
                // keep its second asterisk and reach the Uri constructor.
                word = word.Substring(1, word.Length - 1);
            }

            // Runs after the wildcard strip so that "*.host" and ".host" both reduce to "host";
            // reversing the two checks would leave a dot in front for "*.host".
            if (word.StartsWith(Constants.SubDomainSeparator))
            {
                word = word.Substring(1, word.Length - 1);
            }

            // URI has to be construct with scheme to be absolute URI.
            // Use http if no scheme is defined since most websites are access via this schema.
            if (!word.StartsWith(uriSchemeHttpStart) && !word.StartsWith(uriSchemeHttpsStart))
            {
                word = string.Format("{0}{1}", uriSchemeHttpStart, word);
            }
            
            return new Uri(word, UriKind.Absolute);
        }

        /// <summary>
        /// Returns list of string conditions defining the hostname(domain) portion of the <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">A valid <see cref="Uri"/>.</param>
        /// <param name="domainOperator">The <see cref="StringOperator"/> to use in this condition. For example, 
        /// if it's a www.google.com and domainOperator parameter is StringOperator.Wildcard then return
        /// need to contain *.google.com</param>
        /// <returns>A <see cref="List{T}"/> of <see cref="StringCondition"/> based on the Uri and the domainOperator.</returns>
        private static List<StringCondition> GetDomainCondition(Uri uri, StringOperator domainOperator)
        {
            // Always a single condition holding only the host; Uri.Host has no port, path or user
            // info, so those parts of the entry never take part in domain matching.
            var domainCondition = new List<StringCondition>
                              {
                                  new StringCondition
                                      {
                                          Operator = domainOperator,
                                          Value = uri.Host
                                      }
                              };
            return domainCondition;
        }

        /// <summary>
        /// Returns list of string conditions defining the path portion of the <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">A valid <see cref="Uri"/>.</param>
        /// <returns>A <see cref="List{T}"/> of <see cref="StringCondition"/> based on the Uri.</returns>
        private static List<StringCondition> GetPathCondition(Uri uri)
        {
            // A bare root "/" counts as no path, so "host" and "host/" give the same rule with a
            // null Paths list rather than an empty one.
            if (!string.IsNullOrWhiteSpace(uri.AbsolutePath) && uri.AbsolutePath != emptyPath)
            {
                return new List<StringCondition>
                       {
                           new StringCondition
                               {
                                   Operator = StringOperator.Equal,
                                   Value = uri.AbsolutePath,
                               }
                       };
            }

            // Null rather than an empty list means the rule has no path constraint; callers must
            // handle null.
            return null;
        }

        /// <summary>
        /// Returns list of string conditions defining the query portion of the <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">A valid <see cref="Uri"/>.</param>
        /// <returns>A <see cref="List{T}"/> of <see cref="StringCondition"/> based on the Uri.</returns>
        private static List<StringCondition> GetQueryCondition(Uri uri)
        {
            // Uri.Query includes the leading "?", so a value like "?" alone, or a missing query,
            // gives an empty or no condition here.
            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                return new List<StringCondition>
                       {
                           new StringCondition
                           {
                               Operator = StringOperator.Equal,
                               Value = uri.Query.Substring(1, uri.Query.Length - 1),
                           }
                       };
            }

            // Null means no query constraint, matching how GetPathCondition reports no path.
            return null;
        }
    }
}
