/*
 * Keeps the authorization rules and the authentication on/off flag in memory and persists them as
 * an XML file under the application's Data folder through a serializer. The MEF-shared instance is
 * built by the importing constructor, which loads the file or, when it is missing, creates default
 * settings seeded from the administrative access table. Each mutating method except
 * SetAuthenticationState takes syncObject, replaces or edits the rule list and rewrites the whole
 * file. Adding or updating a rule first resolves each referenced account to a SID through
 * INetwork, or to the name itself when it parses as an IP address.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

#endregion

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Shared creation gives every importer the same instance, so syncObject guards one copy of the
    /// settings.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAuthorizationSettings))]
    public class AuthorizationSettings : IAuthorizationSettings
    {
        #region Fields

        /// <summary>
        /// Used only by UpdateEntitySid, to look up account names that are not IP addresses.
        /// </summary>
        public INetwork Network;

        private readonly object syncObject = new object();

        private ISerializer<AuthenticationSettings> authenticationSettingsSerializer;

        #endregion

        #region Properties

        /// <summary>
        /// Mutators replace AuthorizationRulesList with a new list rather than changing it, except
        /// SetAuthorizationRuleState, which edits a rule object inside it.
        /// </summary>
        private AuthenticationSettings authenticationSettings { get; set; }

        private string FilePath
        {
            // Rebuilt on every access, so it follows whatever GetApplicationPath returns at that
            // moment.
            get { return Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "AuthenticationSettings.xml"); }
        }

        #endregion

        #region Constructors

        [ImportingConstructor]
        public AuthorizationSettings([Import(typeof (INetwork))] INetwork network)
        {
            this.Network = network;
            this.authenticationSettingsSerializer = new DataContractSerializerUtility<AuthenticationSettings>();
            // Without a file, the settings start disabled with no rules, and get one default rule
            // only if the administrative access table lists anyone.
            if (!File.Exists(this.FilePath))
            {
                this.authenticationSettings = new AuthenticationSettings
                                                  {
                                                      Enabled = false,
                                                      AuthorizationRulesList = Enumerable.Empty<AuthorizationRuleSettings>()
                                                  };
                IList<string> users =
                    ConfigurationDbHelper.ReadData(dataReader => dataReader["name"].ToString(),
                                                   "select name from tb_AdministrativeAccessControl");
                // With users present, the default rule turns on every listed access flag for those
                // names; AddAuthorizationRule resolves their SIDs and writes the file, so
                // returning here avoids a second save.
                if (!users.IsNullOrEmpty())
                {
                    AuthorizationRuleSettings authorizationRule = new AuthorizationRuleSettings()
                    {
                        Id = Guid.NewGuid(),
                        Enabled = true,
                        Name = "Default Authorization Rule",
                        AuthorizationAccess = new AuthorizationAccess()
                        {
                            ViewDashboards = true,
                            ViewRealTimeTraffic = true,
                            ViewQuarantine = true,
                            ViewQuotas = true,
                            ViewReports = true,
                            EditReports = true,
                            ViewSettings = true,
                        },
                        ApplyTo = users.Select(u => new WindowsAccount() { Name = u }).ToList(),
                    };

                    this.AddAuthorizationRule(authorizationRule);
                    return;
                }

                // With no admin users, the empty, disabled settings are still written, so the next
                // start takes the deserialize branch.
                this.SaveAuthorizationData();

                return;
            }

            else
                this.authenticationSettings = this.authenticationSettingsSerializer.Deserialize(this.FilePath);
        }

        /// <summary>
        /// Reads the existing file through the supplied serializer and skips the missing-file
        /// defaults.
        /// </summary>
        public AuthorizationSettings(ISerializer<AuthenticationSettings> serializer)
        {
            this.authenticationSettingsSerializer = serializer;
            this.authenticationSettings = this.authenticationSettingsSerializer.Deserialize(this.FilePath);
        }

        #endregion

        #region Public Methods

        public IEnumerable<AuthorizationRuleSettings> GetAuthorizationRulesSettings()
        {
            lock (this.syncObject)
            {
                // ToList hands out a copy of the list, so later replacements don't reach the
                // caller, though the rule objects inside are the same instances.
                return this.authenticationSettings.AuthorizationRulesList.ToList();
            }
        }

        public AuthorizationRuleSettings GetAuthorizationRule(Guid id)
        {
            lock (this.syncObject)
            {
                // Returns null when no rule has that Id.
                return this.authenticationSettings.AuthorizationRulesList.FirstOrDefault(r => r.Id.Equals(id));
            }
        }

        public void AddAuthorizationRule(AuthorizationRuleSettings authorizationRule)
        {
            lock (this.syncObject)
            {
                // Resolving SIDs writes into the caller's account objects before the rule is
                // stored.
                this.UpdateRuleSids(authorizationRule);
                this.authenticationSettings.AuthorizationRulesList =
                    this.authenticationSettings.AuthorizationRulesList.AddOne(authorizationRule).ToList();
                this.SaveAuthorizationData();
            }
        }

        public void UpdateAuthorizationRule(AuthorizationRuleSettings authorizationRule)
        {
            lock (this.syncObject)
            {
                // SIDs are resolved even for an unknown Id; in that case nothing is stored or
                // saved.
                this.UpdateRuleSids(authorizationRule);
                if (this.authenticationSettings.AuthorizationRulesList.Any(r => r.Id.Equals(authorizationRule.Id)))
                {
                    // Replacement by Id keeps the rule's position: the new object takes the old
                    // one's place in the rebuilt list.
                    this.authenticationSettings.AuthorizationRulesList =
                        this.authenticationSettings.AuthorizationRulesList.Select(
                            r => r.Id.Equals(authorizationRule.Id) ? authorizationRule : r).ToList();
                    this.SaveAuthorizationData();
                }
            }
        }

        public void RemoveAuthorizationRule(Guid id)
        {
            lock (this.syncObject)
            {
                if (this.authenticationSettings.AuthorizationRulesList.Any(r => r.Id.Equals(id)))
                {
                    this.authenticationSettings.AuthorizationRulesList =
                        this.authenticationSettings.AuthorizationRulesList.Where(r => !r.Id.Equals(id)).ToList();
                    this.SaveAuthorizationData();
                }
            }
        }

        public void SetAuthorizationRuleState(Guid id, bool flag)
        {
            lock (this.syncObject)
            {
                if (this.authenticationSettings.AuthorizationRulesList.Any(r => r.Id.Equals(id)))
                {
                    // Edits the stored rule object in place, so lists returned earlier by
                    // GetAuthorizationRulesSettings show the new state too.
                    this.authenticationSettings.AuthorizationRulesList.First(r => r.Id.Equals(id)).Enabled = flag;
                    this.SaveAuthorizationData();
                }
            }
        }

        public bool GetAuthenticationState()
        {
            return this.authenticationSettings.Enabled;
        }

        public void SetAuthenticationState(bool flag)
        {
            lock (this.syncObject)
            {
                this.authenticationSettings.Enabled = flag;
                this.SaveAuthorizationData();
            }
        }

        #endregion

        #region Private Methods

        private void SaveAuthorizationData()
        {
            // Writes the entire settings object, overwriting the previous file each time.
            this.authenticationSettingsSerializer.Serialize(this.authenticationSettings, this.FilePath);
        }

        private void UpdateRuleSids(AuthorizationRuleSettings authorizationRule)
        {
            // Either account list may be null or empty; each listed account gets Sid and IsGroup
            // filled in.
            if (!authorizationRule.ApplyTo.IsNullOrEmpty())
            {
                foreach (WindowsAccount applyTo in authorizationRule.ApplyTo)
                {
                    this.UpdateEntitySid(applyTo);
                }
            }

            if (!authorizationRule.ViewDataFor.IsNullOrEmpty())
            {
                foreach (WindowsAccount viewDataFor in authorizationRule.ViewDataFor)
                {
                    this.UpdateEntitySid(viewDataFor);
                }
            }
        }

        private void UpdateEntitySid(WindowsAccount entity)
        {
            // IPAddress.TryParse also accepts IPv6 and shortened numeric forms, so a name such as
            // "10" counts as an address and becomes its own SID.
            if (this.IsIpAddress(entity.Name))
            {
                entity.Sid = entity.Name;
                entity.IsGroup = false;
            }
            else
            {
                NetworkEntityData networkEntity = this.Network.ValidateUserOrGroup(entity.Name);
                if (networkEntity != null)
                {
                    entity.Sid = networkEntity.Sid;
                    entity.IsGroup = networkEntity.Type == NetworkEntityType.Group;
                }
                else
                {
                    // Names the network lookup can't resolve get the fixed SID string S-1-0 and
                    // are marked as single accounts.
                    entity.Sid = "S-1-0";
                    entity.IsGroup = false;
                }
            }
        }

        private bool IsIpAddress(string ipAddress)
        {
            IPAddress ip;
            return IPAddress.TryParse(ipAddress, out ip);
        }

        #endregion
    }
}
