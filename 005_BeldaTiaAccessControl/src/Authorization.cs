/*
 * Works out which dashboard, report, quarantine, settings and quota permissions a logged-in user
 * gets, and whose data they may view. GetAuthorizationRule drives the flow: it gives a loopback
 * caller every permission, and otherwise gathers the enabled rules that match by IP address and,
 * when Windows authentication is on, by SID. ComputeAuthorizationRule then OR-merges the matched
 * rules' permissions and applies the dependency rules between them. It also expands each rule's
 * ViewDataFor accounts, groups and IP ranges into entity ids fetched in batches from the data
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Diagnostics;
using AuthorizationRule = BeldaTia.Common.Data.AuthorizationRule;
using IPRange = BeldaTia.Common.Utils.IPRange;

namespace BeldaTia.AccessControl
{
    [Export(typeof(IAuthorization))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class Authorization : IAuthorization
    {
        /// <summary>
        /// Mirrors the Win32 TRUSTEE layout field by field. It is filled only by
        /// BuildTrusteeWithSid, which stores a pointer to the caller's SID bytes in ptstrName.
        /// </summary>
        private struct Trustee
        {
            public IntPtr pMultipleTrustee;
            public Int32 MultipleTrusteeOperation;
            public Int32 TrusteeForm;
            public Int32 TrusteeType;
            public IntPtr ptstrName;
        }

        /// <summary>
        /// Fills a TRUSTEE that identifies the account by its binary SID.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "BuildTrusteeWithSid", SetLastError = true)]
        private static extern void BuildTrusteeWithSid(ref Trustee trustee, byte[] sid);

        /// <summary>
        /// Computes the access mask that the ACL grants the trustee; the result is written to
        /// accessRights.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "GetEffectiveRightsFromAcl")]
        private static extern int GetEffectiveRightsFromAcl(byte[] acl, ref Trustee trustee, ref int accessRights);

        /// <summary>
        /// Treats two rule settings as the same rule when their Ids are equal, so Union keeps one
        /// copy of a rule matched by both IP and SID.
        /// </summary>
        private class AuthorizationRuleSettingsComparer : IEqualityComparer<AuthorizationRuleSettings>
        {
            public bool Equals(AuthorizationRuleSettings x, AuthorizationRuleSettings y)
            {
                return x.Id.Equals(y.Id);
            }

            public int GetHashCode(AuthorizationRuleSettings obj)
            {
                // Returns the comparer's own hash, which is the same for every object, so Union
                // tells rules apart only through Equals.
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Source of the rule list and of the Windows-authentication on/off state.
        /// </summary>
        [Import]
        public IAuthorizationSettings AuthorizationSettings { get; set; }

        /// <summary>
        /// Resolves user names and IPs to entity ids in GetEntityList.
        /// </summary>
        [Import]
        public IDataLayer DataLayer { get; set; }

        /// <summary>
        /// Expands group accounts to member names in GetUsersListForWindowsAccount.
        /// </summary>
        [Import]
        public INetwork Network { get; set; }

        /// <summary>
        /// Gets the user authorization access rules.
        /// </summary>
        /// <param name="user">The user.</param>
        public AuthorizationRule GetAuthorizationRule(LoginUserIdentity user)
        {            
            // Default result with every permission false and no ViewDataForUsers; it is returned
            // as is when no rule matches.
            AuthorizationRule authRule = new AuthorizationRule()                   
            {
                User = new WindowsAccount()
                {
                    Name = user.Name,
                    Sid = user.Sid
                },
                AuthorizationAccess = new AuthorizationAccess()
            };
            
            IPAddress userIPAddress = IPAddress.Parse(user.IPAddress);
            if (!userIPAddress.Equals(IPAddress.Loopback))
            {                
                IEnumerable<AuthorizationRuleSettings> matchedAuthRules = GetMatchedRulesByUserIp(userIPAddress);

				// SID matching runs only when the user has a SID and Windows authentication is
				// switched on; otherwise only IP rules apply.
				if (!string.IsNullOrWhiteSpace(user.Sid) && AuthorizationSettings.GetAuthenticationState())
				{
                    AuthorizationRuleSettingsComparer comparer = new AuthorizationRuleSettingsComparer();
				    SecurityIdentifier userSecurityIdentifier = new SecurityIdentifier(user.Sid);
                    // The SID-matched rules are merged into the IP-matched ones, and a rule
                    // matched both ways appears once because of the Id comparer.
                    matchedAuthRules = matchedAuthRules.Union(GetMatchedRulesByUserSid(userSecurityIdentifier) ?? Enumerable.Empty<AuthorizationRuleSettings>(), comparer);
				}

                // Returns null when nothing matched, in which case the all-false default is kept.
                authRule = ComputeAuthorizationRule(user, matchedAuthRules) ?? authRule;
            }
            else
            {
                authRule.AuthorizationAccess.ViewDashboards = true;
                authRule.AuthorizationAccess.ViewRealTimeTraffic = true;
                authRule.AuthorizationAccess.ViewQuarantine = true;
                authRule.AuthorizationAccess.ViewReports = true;
                authRule.AuthorizationAccess.EditReports = true;
                authRule.AuthorizationAccess.ViewSettings = true;
                authRule.AuthorizationAccess.ViewQuotas = true;
            }

            return authRule;
        }

        #region Get Matched Rules

        /// <summary>
        /// Gets the matched access rules applicable for the user IP
        /// </summary>
        /// <param name="userIPAddress">The user IP address.</param>
        /// <returns>The matched authorization rules</returns>
        private IEnumerable<AuthorizationRuleSettings> GetMatchedRulesByUserIp(IPAddress userIPAddress)
        {
            IEnumerable<AuthorizationRuleSettings> matchedAuthRules = Enumerable.Empty<AuthorizationRuleSettings>();
            IEnumerable<AuthorizationRuleSettings> authRules = AuthorizationSettings.GetAuthorizationRulesSettings();
            if (!authRules.IsNullOrEmpty())
            {
                // The filter is lazy, so IsUserIPMatch runs, and writes its trace, each time the
                // result is enumerated.
                matchedAuthRules = authRules.Where(rule => rule.Enabled && IsUserIPMatch(rule, userIPAddress));
            }
            return matchedAuthRules;
        }

        /// <summary>
        /// Determines whether [is user IP match] [the specified rule].
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <param name="userIPAddress">The user IP address.</param>
        /// <returns>
        ///   <c>true</c> if [is user IP match] [the specified rule]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsUserIPMatch(AuthorizationRuleSettings rule, IPAddress userIPAddress)
        {          
            // A rule with no ApplyTo entries matches every IP. Otherwise only non-group entries
            // count, and each is matched either as a single address equal to the user's or as a
            // dash-separated range containing it.
            bool isIPRuleMatched = rule.ApplyTo.IsNullOrEmpty() || rule.ApplyTo.Where(r => !r.IsGroup).Any(at =>
                {
                    IPAddress atIPAddress;
                    IPRange atIPRange;                   
                    return (IPAddress.TryParse(at.Name, out atIPAddress) && userIPAddress.Equals(atIPAddress)) ||
                        (IPRange.TryParse(at.Name, out atIPRange, '-') && atIPRange.IsInRange(userIPAddress.ToString()));
                });
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, String.Format("IP match rule {0} for user {1} match {2}", rule.Id, userIPAddress.ToString(), isIPRuleMatched));
            return isIPRuleMatched;
        }

        /// <summary>
        /// Gets the matched access rules applicable for the user Sid
        /// </summary>
        /// <param name="userSecurityIdentifier">The user Sid.</param>
        /// <returns>The matched authorization rules</returns>
        private IEnumerable<AuthorizationRuleSettings> GetMatchedRulesByUserSid(SecurityIdentifier userSecurityIdentifier)
        {
            IEnumerable<AuthorizationRuleSettings> matchedAuthRules = Enumerable.Empty<AuthorizationRuleSettings>();
			IEnumerable<AuthorizationRuleSettings> authRules = AuthorizationSettings.GetAuthorizationRulesSettings();
			if(!authRules.IsNullOrEmpty())
			{
				// Each enabled rule is evaluated separately by building a one-rule ACL and asking
				// Windows for the user's effective rights.
				matchedAuthRules = authRules.Where(rule => rule.Enabled && IsUserSidMatch(rule, userSecurityIdentifier));
			}
            return matchedAuthRules;
        }

        /// <summary>
        /// Determines whether [is user sid match] [the specified rule].
        /// </summary>
        /// <param name="rule">The rule.</param>
		/// <param name="userSecurityIdentifier">The user Sid.</param>
        /// <returns>
        ///   <c>true</c> if [is user sid match] [the specified rule]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsUserSidMatch(AuthorizationRuleSettings rule, SecurityIdentifier userSecurityIdentifier)
        {
			// A rule with no ApplyTo entries never matches by SID; it can still match by IP.
			bool isMatch = false;
			DiscretionaryAcl dacl = new DiscretionaryAcl(true, true, 0);
			if (!rule.ApplyTo.IsNullOrEmpty())
			{
				foreach (WindowsAccount account in rule.ApplyTo)
				{                    
					// Entries whose names parse as an IP or IP range are left out of the ACL.
					// Every other entry, user or group, becomes an Allow entry with access mask 1.
					if (!IsIpAddress(account.Name) && !IsIpRange(account.Name))
					{
						dacl.AddAccess(AccessControlType.Allow, new SecurityIdentifier(account.Sid), 1, InheritanceFlags.None, PropagationFlags.None);
					}                    
				}

				byte[] buffDacl = new byte[dacl.BinaryLength];
				dacl.GetBinaryForm(buffDacl, 0);

				byte[] buffSid = new byte[userSecurityIdentifier.BinaryLength];
				userSecurityIdentifier.GetBinaryForm(buffSid, 0);

				Trustee trustee = new Trustee();
				// The trustee points at buffSid, so the SID bytes stay pinned until the
				// effective-rights call has returned.
				GCHandle pinnedSid = GCHandle.Alloc(buffSid, GCHandleType.Pinned);
				BuildTrusteeWithSid(ref trustee, buffSid);
				int access = 0;
				// Windows evaluates the ACL for this trustee, including entries granted to groups
				// the SID belongs to, so a user can match through group membership.
				GetEffectiveRightsFromAcl(buffDacl, ref trustee, ref access);
				pinnedSid.Free();

				// A match requires the effective mask to be exactly the single bit granted above.
				isMatch = access == 1;
			}
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, String.Format("Sid match rule {0} for user {1} match {2}", rule.Id, userSecurityIdentifier.Value, isMatch));
			return isMatch;
        }

        #endregion

        #region Compute Authorization Rule
        
        /// <summary>
        /// Computes the authorization rule.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="matchedRules">The IP or Sid matched rules.</param>
        private AuthorizationRule ComputeAuthorizationRule(LoginUserIdentity user, IEnumerable<AuthorizationRuleSettings> matchedRules)
        {
            // Stays null for an empty rule set, which tells the caller to keep its default.
            AuthorizationRule authRule = null;
            if (!matchedRules.IsNullOrEmpty())
            {
                authRule = new AuthorizationRule()
                   {
                       User = new WindowsAccount()
                       {
                           Name = user.Name,
                           Sid = user.Sid
                       },
                       AuthorizationAccess = new AuthorizationAccess()
                   };

                IEnumerable<string> users = Enumerable.Empty<string>();
                bool allUsersAuthRule = false;
                // Any matched rule with an empty ViewDataFor grants unrestricted data viewing, and
                // after that later rules' ViewDataFor lists are skipped. For example, if rule A
                // lists alice and rule B lists nobody, the result has no ViewDataForUsers at all.
                foreach (AuthorizationRuleSettings matchedRule in matchedRules)
                {
                    UpdateAuthorizationRuleAccess(authRule, matchedRule);
                    if (!matchedRule.ViewDataFor.IsNullOrEmpty() && !allUsersAuthRule)
                    {
                        // Group entries expand to their member names and user entries to their own
                        // names; Union drops duplicate names.
                        users = users.Union(matchedRule.ViewDataFor.SelectMany(ve => GetUsersListForWindowsAccount(ve)));
                    }
                    else
                    {
                        allUsersAuthRule = true;
                    }
                }

                // Dependent permissions are cleared when their parent is missing. Real-time
                // traffic, quarantine and quotas require dashboards, and editing reports requires
                // viewing them. For example, EditReports true with ViewReports false ends as
                // false.
                authRule.AuthorizationAccess.ViewRealTimeTraffic = authRule.AuthorizationAccess.ViewDashboards && authRule.AuthorizationAccess.ViewRealTimeTraffic;
                authRule.AuthorizationAccess.ViewQuarantine = authRule.AuthorizationAccess.ViewDashboards && authRule.AuthorizationAccess.ViewQuarantine;
                authRule.AuthorizationAccess.EditReports = authRule.AuthorizationAccess.ViewReports && authRule.AuthorizationAccess.EditReports;
                authRule.AuthorizationAccess.ViewQuotas = authRule.AuthorizationAccess.ViewDashboards && authRule.AuthorizationAccess.ViewQuotas;

                if (!allUsersAuthRule)
                {
                    List<IPRange> listOfIPRanges = new List<IPRange>();
                    List<string> listOfUserNames = new List<string>();
                    foreach (string user_ in users)
                    {
                        IPRange ipRange = null;
                        // Collected names can themselves be dash-separated IP ranges; these are
                        // expanded to single addresses so they can be looked up as user entities.
                        if (IPRange.TryParse(user_, out ipRange, '-'))
                        {
                            listOfIPRanges.Add(ipRange);
                        }
                        else
                        {
                            listOfUserNames.Add(user_);
                        }
                    }
                    users = listOfUserNames.Union(GetIPsFromIPRanges(listOfIPRanges));
                    IEnumerable<long> entitiesList = GetEntityList(users);

                    // When no entity is found, a single -1 is stored instead of an empty array, so
                    // a restricted user never ends up with an empty list.
                    authRule.ViewDataForUsers = entitiesList.IsNullOrEmpty() ? new long[] { -1 } : entitiesList.ToArray();
                }
            }

            return authRule;
        }

        /// <summary>
        /// Gets all the IPs for the IP ranges list
        /// </summary>
        /// <param name="ipRanges">The IP ranges list.</param>
        private List<string> GetIPsFromIPRanges(List<IPRange> ipRanges)
        {
            IEnumerable<string> listOfIPs = new List<string>();
            foreach (IPRange ipRange in ipRanges)
            {
                listOfIPs = listOfIPs.Union(ipRange.IPRangeToIPList());
            }
            return listOfIPs.ToList();
        }

        /// <summary>
        /// Updates the authorization rule access.
        /// </summary>
        /// <param name="ruleData">The rule data.</param>
        /// <param name="matchedRule">The matched rule.</param>
        private void UpdateAuthorizationRuleAccess(AuthorizationRule ruleData, AuthorizationRuleSettings matchedRule)
        {
            // Each permission is OR-ed, so anything granted by any matched rule stays granted; the
            // dependency trimming happens afterwards in ComputeAuthorizationRule.
            ruleData.AuthorizationAccess.ViewDashboards = ruleData.AuthorizationAccess.ViewDashboards || matchedRule.AuthorizationAccess.ViewDashboards;
            ruleData.AuthorizationAccess.ViewRealTimeTraffic = ruleData.AuthorizationAccess.ViewRealTimeTraffic || matchedRule.AuthorizationAccess.ViewRealTimeTraffic;
            ruleData.AuthorizationAccess.ViewQuarantine = ruleData.AuthorizationAccess.ViewQuarantine || matchedRule.AuthorizationAccess.ViewQuarantine;
            ruleData.AuthorizationAccess.ViewReports = ruleData.AuthorizationAccess.ViewReports || matchedRule.AuthorizationAccess.ViewReports;
            ruleData.AuthorizationAccess.EditReports = ruleData.AuthorizationAccess.EditReports || matchedRule.AuthorizationAccess.EditReports;
            ruleData.AuthorizationAccess.ViewSettings = ruleData.AuthorizationAccess.ViewSettings || matchedRule.AuthorizationAccess.ViewSettings;
            ruleData.AuthorizationAccess.ViewQuotas = ruleData.AuthorizationAccess.ViewQuotas || matchedRule.AuthorizationAccess.ViewQuotas;
        }

        /// <summary>
        /// Gets the users list for windows account.
        /// </summary>
        /// <param name="account">The windows account.</param>
        /// <returns>List of users for the given windows account if the windows account it is of type group,
        /// otherwise returns list containing only the name of the account</returns>
        private IEnumerable<string> GetUsersListForWindowsAccount(WindowsAccount account)
        {
            if (account.IsGroup)
            {
                // A null member list from Network is treated as empty.
                return (Network.LoadUsersInGroup(account.Name) ?? Enumerable.Empty<NetworkEntityData>()).Select(ned => ned.Name);
            }
            else
            {
                return new string[] { account.Name };
            }
        }

        /// <summary>
        /// Gets the entity list.
        /// </summary>
        /// <param name="users">The users.</param>
        private IEnumerable<long> GetEntityList(IEnumerable<string> users)
        {
            IEnumerable<EntityInfo> entityList = Enumerable.Empty<EntityInfo>();
            // Lookups go in batches of 200 names. For example, 450 names take three calls of 200,
            // 200 and 50, while 199 names take one call; a null batch result counts as empty.
            if (users.Count() < 200)
            {
                entityList = DataLayer.GetEntityList(EntityType.User, users) ?? Enumerable.Empty<EntityInfo>();
            }
            else
            {
                while (users.Any())
                {
                    entityList = entityList.Union(DataLayer.GetEntityList(EntityType.User, users.Take(200)) ?? Enumerable.Empty<EntityInfo>());
                    users = users.Skip(200);
                }
            }
            return entityList.Select(ent => ent.Id);
        }
        
        #endregion

        #region Utility methods


        /// <summary>
        /// Determines whether the specified value is an ip address.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is an ip address; otherwise, <c>false</c>.
        /// </returns>
        private bool IsIpAddress(string value)
        {
            IPAddress ipAddress;
            // Used by IsUserSidMatch to keep address entries out of the ACL.
            return (IPAddress.TryParse(value, out ipAddress));
        }

        /// <summary>
        /// Determines whether the specified value is an ip range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is an ip range; otherwise, <c>false</c>.
        /// </returns>
        private bool IsIpRange(string value)
        {
            IPRange ipRange;
            // Ranges use '-' as the separator, the same as in IP matching and ViewDataFor
            // expansion.
            return IPRange.TryParse(value, out ipRange, '-');
        }

        #endregion
    }
}
