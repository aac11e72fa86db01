using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Interfaces;
using System.Diagnostics;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// Parse different parts out of the Url: site, UrlPath and UrlQuery.
    /// </summary>
    public class UrlParser
    {
        private const string httpString = "http://";
        private const string httpsString = "https://";
        private const string ftpString = "ftp://";

        /// <summary>
        /// Null or blank input yields this value for Domain but empty strings for Site, UrlPath and
        /// UrlQuery.
        /// </summary>
        private const string notAvailableString = "N/A";

        /// <summary>
        /// A shared singleton that GetDomain(Uri) consults for a host's suffix.
        /// </summary>
        private TopLevelDomainsCache tldCache = TopLevelDomainsCache.Instance;

        /// <summary>
        /// Create an url object from the given URL string.
        /// </summary>
        /// <param name="url"></param>
        public UrlParser(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                // Url keeps the text as given, without the added scheme, so the string fallbacks
                // parse the original.
                this.Url = url;

                //Check if the url string is a valid url string - and if not, fix it.
                if ((url[0] != '/') && (!url.StartsWith(httpString, StringComparison.InvariantCultureIgnoreCase)) && (!url.StartsWith(httpsString, StringComparison.InvariantCultureIgnoreCase))
                    && (!url.StartsWith(ftpString, StringComparison.InvariantCultureIgnoreCase)))
                {
                    url = httpString + url;
                }

                try
                {
                    // A leading '/' forces a relative Uri; otherwise RelativeOrAbsolute lets the
                    // prefixed text parse as absolute. If this throws, Uri stays null.
                    Uri = new Uri(url, url[0] == '/' ? UriKind.Relative : UriKind.RelativeOrAbsolute);
                }
                catch (Exception ex)
                {
                    //Too risky, for sometrange reason we might fail, and this doesn't seem to happen to the previous client,
                    //so logging this as infromational and defaulting to "N/A" 

                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warning: failed to parse the input URL: {0}. Exception: {1}", Url, ex);
                }
            }
        }

        private Uri Uri { get; set; }
        private string Url { get; set; }

        /// <summary>
        /// Get domain name, no www and no URI paths section.
        /// </summary>
        public string Domain
        {
            get
            {
                string domain = notAvailableString;
                try
                {
                    if (Uri != null)
                    {
                        domain = GetDomain(Uri);
                    }
                    else
                    {
                        domain = GetDomain(Url);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warning: failed to parse Domain from URL: {0}. Exception: {1}", Url, ex);
                }
                
                return domain;
            }
        }

        /// <summary>
        /// The URL host
        /// </summary>
        public string Site
        {
            get
            {
                string site = notAvailableString;
                try
                {
                    if (Uri != null)
                    {
                        // Relative input such as "/a/b" has no host.
                        if (!Uri.IsAbsoluteUri)
                        {
                            site = notAvailableString;
                        }
                        else
                        {
                            site = Uri.Host;
                        }
                    }
                    else
                    {
                        site = GetSite(Url);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warning: failed to parse Site from URL: {0}. Exception: {1}", Url, ex);
                }

                return site;
            }
        }

        /// <summary>
        /// Get url absolute path value without the question mark and url query.
        /// </summary>
        public string UrlPath
        {
            get
            {
                string urlPath = notAvailableString;

                try
                {
                    if (Uri != null && Uri.IsAbsoluteUri)
                    {
                        urlPath = Uri.AbsolutePath.Equals("/") ? string.Empty : Uri.AbsolutePath;
                    }
                    else
                    {
                        // Relative Uris also take this path, so "/a/b?x=1" yields "/a/b".
                        urlPath = GetUrlPath(Url);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warning: failed to parse UrlPath from URL: {0}. Exception: {1}", Url, ex);
                }

                return urlPath;
            }
        }

        /// <summary>
        /// Get url query without the question mark and the previous url body.
        /// </summary>
        public string UrlQuery
        {
            get
            {
                string urlQuery = notAvailableString;
                try
                {
                    if (Uri != null && Uri.IsAbsoluteUri)
                    {
                        // Uri.Query keeps its leading '?', so "?a=1" becomes "a=1"; a URL with no
                        // query gives empty.
                        urlQuery = Uri.Query.TrimStart('?');
                    }
                    else
                    {
                        urlQuery = GetUrlQuery(Url);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warning: failed to parse UrlQuery from URL: {0}. Exception: {1}", Url, ex);
                }

                return urlQuery;
            }
        }

        #region Url parse functions
        private string GetSite(string url)
        {
            var site = string.Empty;

            if (!string.IsNullOrWhiteSpace(url))
            {
                int index = url.IndexOf("://");

                if (index != -1)
                {
                    url = url.Substring(index + 3);
                }

                site = url.Split('/', ':')[0];
            }

            return site;
        }

        private string GetUrlPath(string url)
        {
            var urlPath = string.Empty;

            if (!string.IsNullOrWhiteSpace(url))
            {
                int questionIndex = url.IndexOf('?');
                if (questionIndex > -1)
                {
                    // The query is removed first so that a '/' inside it isn't taken as the start
                    // of the path.
                    url = url.Remove(questionIndex);
                }

                int protocolIndex = url.IndexOf("://");
                int urlPathStartIndex = url.IndexOf('/', protocolIndex == -1 ? 0 : protocolIndex + 3);

                if (urlPathStartIndex > -1)
                {
                    urlPath = url.Substring(urlPathStartIndex);
                }
            }

            return urlPath;
        }

        private string GetUrlQuery(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                int index = url.IndexOf('?');
                if (index > -1)
                {
                    // Returns everything after the first '?', including any '#' fragment.
                    return url.Substring(index + 1);
                }
            }

            return string.Empty;
        }

        private string GetDomain(string url)
        {
            var domain = notAvailableString;

            if (!string.IsNullOrWhiteSpace(url))
            {
                domain = GetSite(url);

                if (domain.StartsWith("www.", StringComparison.InvariantCultureIgnoreCase))
                {
                    domain = domain.Remove(0, 4);
                }
            }

            return domain;
        }

        private bool IsIPv4Address(string domain)
        {
            int dotCount = 0;

            foreach (char ch in domain)
            {
                if (ch == '.')
                {
                    dotCount++;
                }
                else if (ch < '0' || ch > '9' || dotCount > 3)
                {
                    return false;
                }
            }

            if (dotCount != 3)
            {
                return false;
            }

            try
            {
                System.Net.IPAddress.Parse(domain);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private string GetDomain(Uri uri)
        {
            try
            {
                if ((uri == null) || !uri.IsAbsoluteUri)
                {
                    return notAvailableString;
                }

                // IPv4 hosts are returned whole, since label trimming would cut the address apart.
                if (uri.HostNameType == UriHostNameType.IPv4)
                {
                    return uri.Host;
                }

                // RemoveEmptyEntries drops empty labels, such as the one a trailing dot would
                // create.
                var hostNames = uri.Host.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                // Hosts with two labels or fewer are used as they are, without a cache lookup.
                if (hostNames.Count > 2)
                {
                    string tld = tldCache.GetTopLevelDomain(hostNames);

                    string[] split = tld.Split('.');
                    if (hostNames.Count > split.Length)
                    {
                        hostNames.RemoveRange(0, hostNames.Count - split.Length - 1);
                    }
                }

                return string.Join(".", hostNames);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get domain from URL: {0} : {1}", Uri.Host, ex);
                return notAvailableString;
            }
        }
        #endregion
    }
}
