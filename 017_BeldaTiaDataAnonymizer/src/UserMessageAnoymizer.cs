/*
 * Rewrites {user=name} tags in a message into quoted user names, either kept as is or replaced by
 * the given anonymizer's value for EntityType.User. The public method repeats a single-tag pass
 * until the regex built in the constructor finds no more tags. Each pass parses the name by
 * splitting on braces and '=', and a parse failure throws ArgumentException.
 */
using System;
using System.Text.RegularExpressions;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.DataAnonymizer
{
    public class UserMessageAnoymizer
    {
        /// <summary>
        /// Holds the regex {user=(.*?)}. The lazy group stops at the first closing brace, and '.'
        /// does not match a newline.
        /// </summary>
        private string userRegexPattern;

        public UserMessageAnoymizer()
        {
            userRegexPattern = GetUserRegexPattern();
        }

        /// <summary>
        /// Returns true if at least one tag was rewritten, and false for a null or empty message.
        /// Because message is ref, rounds finished before an ArgumentException remain in the
        /// caller's variable.
        /// </summary>
        public bool AnonymizeUserInMessage(ref string message, IDataAnonymizer parentAnonymizer, bool replaceWholeMessage, bool skipAnonymization)
        {
            bool anonymizationSucceeded = false;
            if (!string.IsNullOrEmpty(message))
            {
                bool anonymizationRoundIsSuccessful = false;
                do
                {
                    anonymizationRoundIsSuccessful = AnonymizeFirstUserTag(ref message, parentAnonymizer, replaceWholeMessage, skipAnonymization);
                    if (anonymizationRoundIsSuccessful)
                    {
                        anonymizationSucceeded = true;
                    }
                }
                while (anonymizationRoundIsSuccessful);
            }
            return anonymizationSucceeded;
        }

        private string GetUserRegexPattern()
        {
            // we reference all messages in this way as being formatted: {{user={0}}} where typically {0} gets formatted via user=valueToLinkTo
            return "{{user={0}}}".Replace("{0}", "(.*?)").Replace("{{", "{").Replace("}}", "}");
        }

        private bool AnonymizeFirstUserTag(ref string initialMessage, IDataAnonymizer parentAnonymizer, bool replaceWholeMessage, bool skipAnonymization)
        {
            bool userTagWasFound = false;
            Match match = Regex.Match(initialMessage, userRegexPattern);
            // With replaceWholeMessage, "Hi {user=bob}!" becomes "bob" in quotes and the
            // surrounding text is dropped. Otherwise it becomes Hi "bob"!, and Replace swaps every
            // copy of that exact tag in one pass.
            if (match.Success)
            {
                // if the entire message is the username, then replace everything
                initialMessage = replaceWholeMessage ? GetAnonymizedUserFromTaggedUser(match.Value, parentAnonymizer, skipAnonymization)
                                                     : initialMessage.Replace(match.Value, GetAnonymizedUserFromTaggedUser(match.Value, parentAnonymizer, skipAnonymization));
                userTagWasFound = true;
            }
            return userTagWasFound;
        }

        private string GetAnonymizedUserFromTaggedUser(string taggedUser, IDataAnonymizer parentAnonymizer, bool skipAnonymization)
        {
            // the tag will be formatted as follows: {user=<user>}
            // malformed tags throw exceptions instead of attempting to recover

            string[] taggedUserParts = taggedUser.Split('{');
            ValidatePartsContainTwoComponents(taggedUser, taggedUserParts);

            // For {user=bob}, the first split gives an empty string and "user=bob}". Splitting
            // that on '}' gives "user=bob" and an empty string, and splitting on '=' yields bob. A
            // name containing '{' or '=' produces extra parts and throws.
            string secondPart = taggedUserParts[1];
            string[] remainingParts = secondPart.Split('}');
            ValidatePartsContainTwoComponents(taggedUser, remainingParts);

            string tag = remainingParts[0];
            string[] tagParts = tag.Split('=');
            ValidatePartsContainTwoComponents(taggedUser, tagParts);

            string userValue = tagParts[1];

            if (skipAnonymization)
            {
                return QuoteEntityName(userValue);
            }

            // The parent anonymizer supplies the replacement name, which is quoted just like a
            // skipped name.
            string anonymizedUserValue = parentAnonymizer.AnonymizeEntity(EntityType.User, userValue);
            
            return QuoteEntityName(anonymizedUserValue);
        }

        private static string QuoteEntityName(string name)
        {
            return string.Format("\"{0}\"", name);
        }

        private static void ValidatePartsContainTwoComponents(string taggedUser, string[] taggedUserParts)
        {
            if (taggedUserParts.Length != 2)
            {
                throw new ArgumentException(string.Format("malformed tagged user: {0}", taggedUser));
            }
        }
    }
}
