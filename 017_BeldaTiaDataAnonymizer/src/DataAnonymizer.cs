using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Properties;

namespace BeldaTia.DataAnonymizer
{
    [Export(typeof(IDataAnonymizer))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DataAnonymizer : IDataAnonymizer
    {
        /// <summary>
        /// The counters are static, so every instance shares them, but each instance has its own
        /// dictionaries. The counters start at zero, and each increment happens under the instance
        /// lock. Numbers are never reused for the life of the process.
        /// </summary>
        private static ulong lastUserEntityId;
        private static ulong lastIPEntityId;
        private static ulong lastGroupEntityId;

        private object lockObject = new object();

        /// <summary>
        /// MEF import for the general settings service
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        /// <summary>
        /// Anonymize an entity
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="entity">the entity that is to be anonymized</param>
        /// <returns>true if the anonymization succeeded, false if not</returns>
        public bool AnonymizeEntity(EntityType type, EntityInfo entity)
        {
            bool anonymized = false;

            if (entity != null)
            {
                string anonimizedName = AnonymizeEntity(type, entity.Name);

                // A null or whitespace result leaves the entity name unchanged and reports false.
                if (!string.IsNullOrWhiteSpace(anonimizedName))
                {
                    entity.Name = anonimizedName;
                    anonymized = true;
                }
            }

            return anonymized;
        }

        /// <summary>
        /// Anonymize an entity
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="name">the name of the entity that is to be anonymized</param>
        /// <returns>the anonymized entity name</returns>
        public string AnonymizeEntity(EntityType type, string name)
        {
            string anonymizedString = name;

            // When anonymization is disabled the name passes through unchanged. No mapping is
            // stored, so it cannot be deanonymized later.
            if (GeneralSettings.GetAnonimizationSettings().Enabled)
            {
                lock (lockObject)
                {
                    switch (type)
                    {
                        case EntityType.User:
                            anonymizedString = AnonymizeUser(name);
                            break;

                        case EntityType.IP:
                            anonymizedString = AnonymizeIP(name);
                            break;

                        case EntityType.Group:
                            anonymizedString = AnonymizeGroup(name);
                            break;
                    }
                }
            }

            return anonymizedString;
        }

        /// <summary>
        /// Anonymizes special search entities
        /// </summary>
        /// <param name="type">Type of special search entity</param>
        /// <param name="name">Name of special search entity</param>
        /// <returns>If the anonymization is active the anonymized name is returned, otherwise the original name</returns>
        public string AnonymizeSearchEntity(SearchEntityType type, string name)
        {
            string anonymizedString = name;

            if (GeneralSettings.GetAnonimizationSettings().Enabled)
            {
                lock (lockObject)
                {
                    switch (type)
                    {
                        case SearchEntityType.SharedFolderPath:
                            anonymizedString = AnonymizeUser(name);
                            break;
                    }
                }
            }

            return anonymizedString;
        }

        /// <summary>
        /// DeAnonymize an entity
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="entity">the entity that is to be deanonymized</param>
        /// <param name="setNameIfNotFound">if the entity is not found, backup the anonymized name in the deanonymized one</param>
        /// <returns>true if the deanonymization succeeded, false if not</returns>
        public bool DeAnonymizeEntity(EntityType type, EntityInfo entity, bool setNameIfNotFound = true)
        {
            bool DeAnonymized = false;

            if (entity != null)
            {
                string deanonymizedString = DeAnonymizeEntity(type, entity.Name, setNameIfNotFound);

                // The public string overload never returns blank unless the given name was blank,
                // so this is false only for a blank name or a null entity.
                if (!string.IsNullOrWhiteSpace(deanonymizedString))
                {
                    entity.Name = deanonymizedString;
                    DeAnonymized = true;
                }
            }

            return DeAnonymized;
        }

        /// <summary>
        /// Deanonymizes an entity
        /// </summary>
        /// <param name="type">Entity type</param>
        /// <param name="name">Entity to be deanonymized</param>
        /// <param name="setNameIfNotFound">Set name if entity is not found in the dictionary</param>
        /// <returns>the original name, or the given name if none was found</returns>
        public string DeAnonymizeEntity(EntityType type, string name, bool setNameIfNotFound = true)
        {
            string deAnonymizedString = name;

            // Deanonymizing runs whether or not anonymization is enabled. The enabled flag only
            // decides what happens when no mapping is found.
            lock (lockObject)
            {
                switch (type)
                {
                    case EntityType.User:
                        deAnonymizedString = DeAnonymizeUser(name, setNameIfNotFound);
                        break;

                    case EntityType.IP:
                        deAnonymizedString = DeAnonymizeIP(name, setNameIfNotFound);
                        break;

                    case EntityType.Group:
                        deAnonymizedString = DeAnonymizeGroup(name, setNameIfNotFound);
                        break;
                }
            }

            // A blank result, from a missing mapping or an unknown type, falls back to the given
            // name.
            if (string.IsNullOrWhiteSpace(deAnonymizedString))
            {
                return name;
            }

            return deAnonymizedString;
        }

        /// <summary>
        /// Generates a string for future anonymization
        /// </summary>
        /// <param name="type">Entity type</param>
        /// <param name="name">Entity to be anonymized</param>
        /// <returns>Anonymized string</returns>
        private static string GetAnonimizedString(EntityType type, string name)
        {
            string anonymizedString = string.Empty;

            switch (type)
            {
                case EntityType.User:
                    // The post-increment uses the current value, then advances it. The first user
                    // gets 0 in the resource format, the next gets 1.
                    anonymizedString = string.Format(Resources.DataAnonymizerUser, lastUserEntityId++);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Anonimized user: {0}", anonymizedString);
                    break;

                case EntityType.IP:
                    anonymizedString = string.Format(Resources.DataAnonymizerIp, lastIPEntityId++);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Anonimized IP: {0}", anonymizedString);
                    break;

                case EntityType.Group:
                    anonymizedString = string.Format(Resources.DataAnonymizerGroup, lastGroupEntityId++);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Anonimized Group: {0}", anonymizedString);
                    break;
            }

            return anonymizedString;
        }

        // all entity dictionaries are case insensitive
        // (if a domain name appears sometimes in capital letters and sometimes not, the same entity should be taken)
        private Dictionary<string, string> userEntities = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> ipEntities = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> groupEntities = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Anonymizes an user name
        /// </summary>
        /// <param name="name">the user name to be anonymized</param>
        /// <returns>the anonymized user name</returns>
        private string AnonymizeUser(string name)
        {
            if (!userEntities.ContainsKey(name))
            {
                userEntities.Add(name, GetAnonimizedString(EntityType.User, name));
            }

            return userEntities[name];
        }

        /// <summary>
        /// Deanonymizes an entity
        /// </summary>
        /// <param name="name">Name of the entity</param>
        /// <param name="setNameIfNotFound">Set name if entity is not found in the dictionary</param>
        /// <param name="anonymizationEnabled">States if the anonymization is enabled</param>
        /// <param name="entites">Entity list</param>
        /// <returns>Original name</returns>
        private static string DeAnonymizeEntity(string name, bool setNameIfNotFound, bool anonymizationEnabled, Dictionary<string, string> entites)
        {
            string deAnonymizedString = string.Empty;

            foreach (var entity in entites)
            {
                if (entity.Value.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    deAnonymizedString = entity.Key;
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Deanonimized entity: {0}, value: {1}", name, deAnonymizedString);
                    break;
                }
            }

            // if no mapping was found and anonymization is enabled, create new GUID
            if (string.IsNullOrEmpty(deAnonymizedString))
            {
                // While anonymization is disabled, an unmatched name yields an empty string, and
                // the public caller then returns the name unchanged.
                if (anonymizationEnabled)
                {
                    if (setNameIfNotFound)
                    {
                        // put the anonymized name as the deanonymized too
                        // this is an workaround to hide decompression errors
                        // if an entity is not found
                        if (entites.ContainsKey(name))
                        {
                            deAnonymizedString = Guid.NewGuid().ToString();
                        }
                    }
                    else
                    {
                        deAnonymizedString = Guid.NewGuid().ToString();
                    }
                }
            }

            return deAnonymizedString;
        }

        /// <summary>
        /// Deanonymizes an user name
        /// </summary>
        /// <param name="name">the user name to be deanonymized</param>
        /// <param name="setNameIfNotFound">Set name if entity is not found in the dictionary</param>
        /// <returns>the deanonymized user name</returns>
        private string DeAnonymizeUser(string name, bool setNameIfNotFound)
        {
            return DeAnonymizeEntity(name, setNameIfNotFound, GeneralSettings.GetAnonimizationSettings().Enabled, userEntities);
        }

        /// <summary>
        /// Anonymizes an IPAddress
        /// </summary>
        /// <param name="name">the IPAddress name to be anonymized</param>
        /// <returns>the anonymized IPAddress name</returns>
        private string AnonymizeIP(string name)
        {
            // The same case-insensitive reuse applies to IP strings as to user names.
            if (!ipEntities.ContainsKey(name))
            {
                ipEntities.Add(name, GetAnonimizedString(EntityType.IP, name));
            }

            return ipEntities[name];
        }

        /// <summary>
        /// Deanonymizes an IPAddress name
        /// </summary>
        /// <param name="name">the IPAddress name to be deanonymized</param>
        /// <param name="setNameIfNotFound">Set name if entity is not found in the dictionary</param>
        /// <returns>the deanonymized IPAddress name</returns>
        private string DeAnonymizeIP(string name, bool setNameIfNotFound)
        {
            return DeAnonymizeEntity(name, setNameIfNotFound, GeneralSettings.GetAnonimizationSettings().Enabled, ipEntities);
        }

        /// <summary>
        /// Anonymizes a Group
        /// </summary>
        /// <param name="name">the group name to be anonymized</param>
        /// <returns>the anonymized group name</returns>
        private string AnonymizeGroup(string name)
        {
            // The same case-insensitive reuse applies to group names as to user names.
            if (!groupEntities.ContainsKey(name))
            {
                groupEntities.Add(name, GetAnonimizedString(EntityType.Group, name));
            }

            return groupEntities[name];
        }

        /// <summary>
        /// Deanonymizes a group name
        /// </summary>
        /// <param name="name">the group name to be deanonymized</param>
        /// <param name="setNameIfNotFound">Set name if entity is not found in the dictionary</param>
        /// <returns>the deanonymized group name</returns>
        private string DeAnonymizeGroup(string name, bool setNameIfNotFound)
        {
            return DeAnonymizeEntity(name, setNameIfNotFound, GeneralSettings.GetAnonimizationSettings().Enabled, groupEntities);
        }
    }
}
