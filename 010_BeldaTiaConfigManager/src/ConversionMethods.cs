/*
 * Translates between the enums used in code and the integer or string codes stored in the
 * configuration database, mostly as pairs of methods that invert each other. Codes are not shared
 * between policy kinds: web filtering, download control and virus scanning each number their
 * actions differently, so the converter has to match the column being read. On unknown input some
 * methods throw ArgumentOutOfRangeException while others quietly fall back to a default, so
 * callers must know which kind they call. Several methods are extension methods on string, int or
 * an enum.
 */
using System.Security.Cryptography.X509Certificates;
using BeldaTia.Common.Data;
using System;

namespace BeldaTia.ConfigManager {
    static class ConversionMethods {
        /// <summary>
        /// Converts ActionType field (from databse) to WebFilteringPolicyAction enum value
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
       public static WebFilteringPolicyAction ToWebFilteringPolicyAction(int actionType) {
            // Stored codes are not sequential: 0, 2, 3 and 4 are mapped, while 1 and any other
            // value reach the default and throw. For example, 4 gives Block.
            switch (actionType) {
                case 0:
                    return WebFilteringPolicyAction.Allow;
                case 4:
                    return WebFilteringPolicyAction.Block;
                case 2:
                    return WebFilteringPolicyAction.Warn;
                case 3:
                    return WebFilteringPolicyAction.Quarantine;
                default:
                    // The one-string ArgumentOutOfRangeException constructor treats its argument
                    // as the parameter name, so this text, including the rejected value, is stored
                    // in ParamName.
                    throw new ArgumentOutOfRangeException("Invalid web filtering policy action - " + actionType);
            }
        }

        /// <summary>
        /// Converts WebFilteringPolicyAction enum value to ActionType field (for databse)
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static int ToWebFilteringPolicyAction(WebFilteringPolicyAction actionType) {
            // Inverts the method above, so the four actions round-trip; for example, Warn writes 2
            // and 2 reads back as Warn.
            switch (actionType) {
                case WebFilteringPolicyAction.Allow:
                    return 0;
                case WebFilteringPolicyAction.Block:
                    return 4;
                case WebFilteringPolicyAction.Warn:
                    return 2;
                case WebFilteringPolicyAction.Quarantine:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException("Invalid web filtering policy action - " + actionType);
            }
        }

        /// <summary>
        /// Converts user entity type string (i.e. from database) to UserEntityType enum value
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static UserEntityType ToUserEntityType(this string entityType) {
            // Lowercasing with the invariant culture lets "IP", "Ip" and "ip" all match. A null
            // string throws NullReferenceException here, before the switch is reached.
            switch (entityType.ToLowerInvariant()) {
                case "ip":
                    return UserEntityType.IPAddress;
                case "user":
                    return UserEntityType.User;
                case "group":
                    return UserEntityType.Group;
                default:
                    throw new ArgumentOutOfRangeException("Invalid user entity type - " + entityType);
            }
        }

        /// <summary>
        /// Converts UserEntityType enum value to user entity string (i.e. from database)
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static string UserEntityTypeToString(this UserEntityType entityType) {
            // Writes the lowercase forms that ToUserEntityType accepts, so every named value
            // round-trips through the database.
            switch (entityType) {
                case UserEntityType.IPAddress:
                    return "ip";
                case UserEntityType.User:
                    return "user";
                case UserEntityType.Group:
                    return "group";
                default:
                    throw new ArgumentOutOfRangeException("Invalid user entity type - " + entityType);
            }
        }

        /// <summary>
        /// Converts media type string to StreamingMediaType enum value
        /// </summary>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        public static StreamingMediaType ToMediaType(string mediaType) {
            // Matching is exact and case-sensitive. "3", any unlisted text and null all reach the
            // Generic result, so this method never throws.
            switch (mediaType) {
                case "1":
                    return StreamingMediaType.StreamingCategories;
                case "2":
                    return StreamingMediaType.Applications;
                case "3":
                    return StreamingMediaType.Generic;
                default:
                    return StreamingMediaType.Generic;
            }
        }

        /// <summary>
        /// Converts StreamingMediaType enum value to media type string
        /// </summary>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        public static string MediaTypeToString(StreamingMediaType mediaType) {
            // An enum value outside the three named ones writes "1", which ToMediaType reads back
            // as StreamingCategories.
            switch (mediaType) {
                case StreamingMediaType.StreamingCategories:
                    return "1";
                case StreamingMediaType.Applications:
                    return "2";
                case StreamingMediaType.Generic:
                    return "3";
                default:
                    return "1";
            }
        }

        /// <summary>
        /// Converts AntivirusEngine enum value to antivirus engine ID string
        /// </summary>
        /// <param name="engine"></param>
        /// <returns></returns>
        public static string ToAntivirusEngineIDString(AntivirusEngine engine) {
            // Turns each of the three named engines into a fixed lowercase ID string; any other
            // engine value throws.
            switch (engine) {
                case AntivirusEngine.BitDefender:
                    return "bitdefender";
                case AntivirusEngine.Kaspersky:
                    return "kaspersky";
                case AntivirusEngine.Vipre:
                    return "norman";
                default:
                    throw new ArgumentOutOfRangeException("Invalid AntivirusEngine value: " + engine);
            }
        }

        public static PolicyAction ToPolicyAction(this string action) {
            // Only the exact string "2" means Block. Every other input, including "0", null, empty
            // or other digits, is read as Allow.
            if (action == "2")
                return PolicyAction.Block;
            else
                return PolicyAction.Allow;            
        }

        public static string PolicyActionToString(this PolicyAction action) {
            // Allow and any other value, RemoveVirus among them, write "0", so RemoveVirus stored
            // this way reads back as Allow through ToPolicyAction.
            switch (action) {
                case PolicyAction.Allow:
                    return "0";
                case PolicyAction.Block:
                    return "2";
                default:
                    return "0";
            }
        }

        public static BrowsingPolicyTimePeriod ToBrowsingPolicyTimePeriod(this string period) {
            // Case-insensitive, so "Day", "DAY" and "day" all match; a null string throws
            // NullReferenceException before the switch.
            switch (period.ToLowerInvariant()) {
                case "day":
                    return BrowsingPolicyTimePeriod.Day;
                case "week":
                    return BrowsingPolicyTimePeriod.Week;
                case "month":
                    return BrowsingPolicyTimePeriod.Month;
                default:
                    throw new ArgumentOutOfRangeException("Invalid BrowsingPolicyTimePeriod string - " + period);
            }
        }

        /// <summary>
        /// Writes capitalised names, which ToBrowsingPolicyTimePeriod lowercases on the way back,
        /// so all three periods round-trip. Because it is static and takes a parameter, it is a
        /// separate overload that callers name through the class, not an override of
        /// object.ToString().
        /// </summary>
        public static Object ToString(BrowsingPolicyTimePeriod period) {
            switch (period) {
                case BrowsingPolicyTimePeriod.Day:
                    return "Day";
                case BrowsingPolicyTimePeriod.Month:
                    return "Month";
                case BrowsingPolicyTimePeriod.Week:
                    return "Week";
                default:
                    throw new ArgumentOutOfRangeException("Invalid BrowsingPolicyTimePeriod type - " + period);
            }
        }

        /// <summary>
        /// Download control codes are 0 Allow, 2 Block and 3 RemoveVirus. Security codes instead
        /// use 1 for RemoveVirus, so a stored 1 read here throws.
        /// </summary>
        public static PolicyAction ToDownloadControlPolicyAction(this int actionType) {
            switch (actionType) {
                case 0:
                    return PolicyAction.Allow;
                case 2:
                    return PolicyAction.Block;
                case 3:
                    return PolicyAction.RemoveVirus;
                default:
                    throw new ArgumentOutOfRangeException("Invalid download control policy action - " + actionType);
            }
        }

        /// <summary>
        /// Inverts the method above for the same three actions; any other PolicyAction throws.
        /// </summary>
        public static int ToDownloadControlPolicyAction(this PolicyAction actionType) {
            switch (actionType) {
                case PolicyAction.Allow:
                    return 0;
                case PolicyAction.Block:
                    return 2;
                case PolicyAction.RemoveVirus:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException("Invalid download control policy action - " + actionType);
            }
        }

        /// <summary>
        /// Takes a int describing a security policy and returns it as PolicyAction.
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static PolicyAction ToSecurityPolicyAction(int actionType) {
            switch (actionType) {
                case 0:
                    return PolicyAction.Allow;
                case 1:
                    return PolicyAction.RemoveVirus;
                case 2:
                    return PolicyAction.Block;
                default:
                    throw new ArgumentOutOfRangeException("Invalid virus scanning policy action - " + actionType);
            }
        }

        /// <summary>
        /// Takes a security policy as a PolicyAction and returns it as an int.
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static int ToSecurityPolicyAction(PolicyAction actionType) {
            // Inverts ToSecurityPolicyAction(int), so the three actions round-trip; for example,
            // RemoveVirus writes 1.
            switch (actionType) {
                case PolicyAction.Allow:
                    return 0;
                case PolicyAction.RemoveVirus:
                    return 1;
                case PolicyAction.Block:
                    return 2;
                default:
                    throw new ArgumentOutOfRangeException("Invalid virus scanning policy action - " + actionType);
            }
        }

        /// <summary>
        /// Maps each listed language to a two-letter ID; unlisted enum values fall back to "EN", so
        /// this method never throws.
        /// </summary>
        public static String SupportedLanguagesToID(SupportedLanguages language) {
            switch (language) {
                case SupportedLanguages.English:
                    return "EN";
                case SupportedLanguages.SimplifiedChinese:
                    return "CN";
                case SupportedLanguages.TraditionalChinese:
                    return "TW";
                case SupportedLanguages.French:
                    return "FR";
                case SupportedLanguages.German:
                    return "DE";
                case SupportedLanguages.Italian:
                    return "IT";
                case SupportedLanguages.Russian:
                    return "RU";
                case SupportedLanguages.Spanish:
                    return "ES";
                case SupportedLanguages.Arabic:
                    return "AR";
                case SupportedLanguages.Dutch:
                    return "NL";
                case SupportedLanguages.Portugese:
                    return "PT";
                case SupportedLanguages.Polish:
                    return "PO";
                case SupportedLanguages.Turkish:
                    return "TR";
                case SupportedLanguages.Czech:
                    return "CZ";
                default:
                    return "EN";
            }
        }

        public static SupportedLanguages StringToSupportedLanguages(String language) {
            // Each check ignores case and accepts either the lowercase English name, such as
            // "simplified chinese" with its space, or the enum member name, such as
            // "SimplifiedChinese". The checks run in order and the first match wins.
            // String.Compare ranks null below any string, so a null input matches none of them.
            if (String.Compare(language, "english", true) == 0 || String.Compare(language, SupportedLanguages.English.ToString(), true) == 0)
                return SupportedLanguages.English;

            if (String.Compare(language, "simplified chinese", true) == 0 || String.Compare(language, SupportedLanguages.SimplifiedChinese.ToString(), true) == 0)
                return SupportedLanguages.SimplifiedChinese;

            if (String.Compare(language, "traditional chinese", true) == 0 || String.Compare(language, SupportedLanguages.TraditionalChinese.ToString(), true) == 0)
                return SupportedLanguages.TraditionalChinese;

            if (String.Compare(language, "french", true) == 0 || String.Compare(language, SupportedLanguages.French.ToString(), true) == 0)
                return SupportedLanguages.French;

            if (String.Compare(language, "german", true) == 0 || String.Compare(language, SupportedLanguages.German.ToString(), true) == 0)
                return SupportedLanguages.German;

            if (String.Compare(language, "italian", true) == 0 || String.Compare(language, SupportedLanguages.Italian.ToString(), true) == 0)
                return SupportedLanguages.Italian;

            if (String.Compare(language, "russian", true) == 0 || String.Compare(language, SupportedLanguages.Russian.ToString(), true) == 0)
                return SupportedLanguages.Russian;

            if (String.Compare(language, "spanish", true) == 0 || String.Compare(language, SupportedLanguages.Spanish.ToString(), true) == 0)
                return SupportedLanguages.Spanish;

            if (String.Compare(language, "arabic", true) == 0 || String.Compare(language, SupportedLanguages.Arabic.ToString(), true) == 0)
                return SupportedLanguages.Arabic;

            if (String.Compare(language, "dutch", true) == 0 || String.Compare(language, SupportedLanguages.Dutch.ToString(), true) == 0)
                return SupportedLanguages.Dutch;

            if (String.Compare(language, "portugese", true) == 0 || String.Compare(language, SupportedLanguages.Portugese.ToString(), true) == 0)
                return SupportedLanguages.Portugese;

            if (String.Compare(language, "polish", true) == 0 || String.Compare(language, SupportedLanguages.Spanish.ToString(), true) == 0)
                return SupportedLanguages.Polish;

            if (String.Compare(language, "turkish", true) == 0 || String.Compare(language, SupportedLanguages.Turkish.ToString(), true) == 0)
                return SupportedLanguages.Turkish;

            if (String.Compare(language, "czech", true) == 0 || String.Compare(language, SupportedLanguages.Czech.ToString(), true) == 0)
                return SupportedLanguages.Czech;

            // Any input that matches no check, including null or empty, falls back to English, so
            // this method never throws.
            return SupportedLanguages.English;
        }

        /// <summary>
        /// Integrated is written as "Negotiate"; values other than Basic and Integrated are written
        /// as "None".
        /// </summary>
        public static String AuthenticationTypeToString(ProxyAuthenticationType type) {
            switch (type) {
                case ProxyAuthenticationType.Basic:
                    return "Basic";
                case ProxyAuthenticationType.Integrated:
                    return "Negotiate";
                default:
                    return "None";
            }
        }

        public static ProxyAuthenticationType StringToAuthenticationType(String type) {
            // Only "Negotiate", in any case, reads as Integrated. Every other string, including
            // "None" and null, reads as Basic.
            if (String.Compare(type, "Negotiate", true) == 0)
                return ProxyAuthenticationType.Integrated;
            return ProxyAuthenticationType.Basic;
        }

        /// <summary>
        /// Only the two named certificate types convert to an X509ContentType; any other value
        /// throws.
        /// </summary>
        public static X509ContentType SslCertificateTypeToX509ContentType(SslCertificateType type) {
            switch (type) {
                case SslCertificateType.Cert:
                    return X509ContentType.Cert;
                case SslCertificateType.Pfx:
                    return X509ContentType.Pfx;
                default:
                    throw new ArgumentOutOfRangeException("Invalid SslCertificateType - " + type);
            }
        }

        /// <summary>
        /// Only these three stored integers are accepted; any other value throws rather than
        /// picking a default policy type.
        /// </summary>
        public static PolicyType Int32ToQuarantinePolicyType(int policyType) {
            switch (policyType) {
                case 109:
                    return PolicyType.Filter;
                case 110:
                    return PolicyType.Security;
                case 111:
                    return PolicyType.Download;
                default:
                    throw new ArgumentOutOfRangeException("Invalid Quarantine PolicyType value - " + policyType);
            }
        }

        /// <summary>
        /// Inverts Int32ToQuarantinePolicyType as an extension method; for example,
        /// PolicyType.Security.QuarantinePolicyTypeToInt32() returns 110, and other policy types
        /// throw.
        /// </summary>
        public static int QuarantinePolicyTypeToInt32(this PolicyType policyType) {
            switch (policyType) {
                case PolicyType.Filter:
                    return 109;
                case PolicyType.Security:
                    return 110;
                case PolicyType.Download:
                    return 111;
                default:
                    throw new ArgumentOutOfRangeException("Invalid Quarantine PolicyType value - " + policyType);
            }
        }
    }
}
