/*
 * Loads the rules of an embedded effective_tld_names.dat resource once into a tree of labels and
 * answers which trailing labels of a host form its public suffix. The constructor hands each rule
 * to AddSubdomains, which stores its labels right to left, so uk sits at the root and co under it.
 * GetTopLevelDomain walks the same tree right to left through GetSubdomain, honouring wildcard and
 * exception nodes. The single instance comes from Instance, built once under a lock, and the tree
 * is only read after that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BeldaTia.Common.Utils
{
    public sealed class TopLevelDomainsCache
    {
        #region Static members

        /// <summary>
        /// Marked volatile so that a thread seeing a non-null instance on the unlocked check also
        /// sees the finished tree.
        /// </summary>
        private static volatile TopLevelDomainsCache instance;
        private static object syncRoot = new Object();

        private const string Wildcard = "*";
        private const string ExceptionMark = "!";

        #region Properties

        public static TopLevelDomainsCache Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each building a tree. If the constructor throws, instance stays null
                    // and the next call tries again.
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new TopLevelDomainsCache();
                    }
                }

                return instance;
            }
        }

        #endregion

        #endregion

        #region Fields

        private Dictionary<string, TldSubdomain> topLevelDomainsCache;

        #endregion

        #region Constructor/Destructor

        private TopLevelDomainsCache()
        {
            // The resource is found by this type's namespace plus the file name; if it is missing,
            // the stream is null and StreamReader throws.
            using (var sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType(), "effective_tld_names.dat")))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    // Empty lines and lines starting with // are skipped; every other line is
                    // taken untrimmed as one rule.
                    if (!string.IsNullOrEmpty(line) && !line.StartsWith("//")) AddTopLevelDomain(line);
                }
            }
        }

        #endregion

        #region Auxiliary classes

        private class TldSubdomain
        {
            #region Properties

            public string Value
            {
                get;
                set;
            }

            /// <summary>
            /// Set only when a node is created, and only for the leftmost label of a non-wildcard
            /// rule, so a rule that ends on an existing node leaves the flag as it was.
            /// </summary>
            public bool IsPublicSuffix
            {
                get;
                set;
            }

            public bool IsWildcard
            {
                get;
                set;
            }

            public bool IsExceptionFromWildcard
            {
                get;
                set;
            }

            #endregion

            #region Fields

            public Dictionary<string, TldSubdomain> Subdomains;

            #endregion
        }

        #endregion


        #region Methods

        private void AddTopLevelDomain(string domain)
        {
            if (!string.IsNullOrEmpty(domain))
            {
                var subdomains = domain.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                AddSubdomains(subdomains, ref topLevelDomainsCache);
            }
        }

        private void AddSubdomains(List<string> subdomains, ref Dictionary<string, TldSubdomain> storage)
        {
            if (subdomains.Count > 0)
            {
                storage = storage ?? new Dictionary<string, TldSubdomain>();

                var subdomainValue = subdomains.Last();
                subdomains.RemoveAt(subdomains.Count - 1);

                // An exception label is added with Add, which throws on a key already present, and
                // the walk stops here, ignoring any labels to its left.
                if (subdomainValue.StartsWith(ExceptionMark))
                {
                    var value = subdomainValue.Remove(0,ExceptionMark.Length);
                    storage.Add(value, new TldSubdomain() { Value = value, IsExceptionFromWildcard = true, IsPublicSuffix = false });
                }
                else
                {
                    if (!storage.ContainsKey(subdomainValue)) 
                        storage.Add(subdomainValue, new TldSubdomain() { Value = subdomainValue, IsWildcard = subdomainValue.Equals(Wildcard, StringComparison.InvariantCultureIgnoreCase), IsPublicSuffix = subdomains.Count == 0 && !subdomainValue.Equals(Wildcard, StringComparison.InvariantCultureIgnoreCase) });

                    AddSubdomains(subdomains,ref storage[subdomainValue].Subdomains);
                }
            }
        }

        public string GetTopLevelDomain(string url)
        {
            return GetTopLevelDomain(url.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).ToList());
        }

        public string GetTopLevelDomain(List<string> subdomains)
        {
            // The list is copied because GetSubdomain removes labels as it walks, which would
            // otherwise empty the caller's list.
            var domains = subdomains.ToArray().ToList();
            return GetSubdomain(domains, topLevelDomainsCache).Trim(new[] { '.' });
        }

        private string GetSubdomain(List<string> subdomains, Dictionary<string, TldSubdomain> storage)
        {
            var result = string.Empty;
            if (subdomains.Count > 0)
            {
                TldSubdomain subdomain = null;
                if (storage.TryGetValue(subdomains.Last(), out subdomain))
                {
                    subdomains.RemoveAt(subdomains.Count - 1);
                    if (!subdomain.IsExceptionFromWildcard)
                    {
                        if (subdomain.IsPublicSuffix || subdomains.Count > 0)
                        {
                            result = subdomain.Value;
                        }

                        if (subdomain.Subdomains != null)
                        {
                            result = GetSubdomain(subdomains, subdomain.Subdomains) + "." + result;
                        }
                        else
                        {
                            return result;
                        }
                    }
                }
                else 
                    if (storage.ContainsKey(Wildcard))
                    {
                        // A label missing under a node that has a * child matches the wildcard.
                        // For foo.bar.ck with *.ck, ck gives ck, bar is missing and is returned,
                        // so the result is bar.ck.
                        return subdomains.Last();
                    }
            }

            return result;
        }

        #endregion
    }
}
