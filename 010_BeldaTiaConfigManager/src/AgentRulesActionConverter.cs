using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// This class provides:
    /// -  handling of the mapping between SmartUi and WebProxy (filter slave aka "agent") PolicySettings
    /// - methods for converting Ui Actions into XML Actions
    /// </summary>
    internal class AgentRulesActionConverter
    {
        /// <summary>
        /// Unknown maps to a null action, so conversion succeeds with no action rather than
        /// throwing.
        /// </summary>
        private Dictionary<FinalAction, RuleAction> converter;

        public AgentRulesActionConverter()
        {
            converter = new Dictionary<FinalAction, RuleAction>()
            {
                { FinalAction.Allow, new RuleActionAllow() },
                { FinalAction.Block, new RuleActionBlock() },
                { FinalAction.Warn, new RuleActionWarn() },
                { FinalAction.None, null }
            };
        }

        /// <summary>
        /// Throws only for enum values that are absent from the table.
        /// </summary>
        public RuleAction ConvertAction(FinalAction input)
        {
            if (converter.ContainsKey(input))
            {
                return converter[input];
            }
            throw new RemoteRulesConversionException(
                string.Format("unknown final action for agent rules conversion: {0}", Enum.GetName(typeof(FinalAction), input)));
        }
    }
}
