/*
 * Stores a rule list as one file at a fixed path through DataContractSerializerUtility.
 * GetRulesList reads the file on each call, and UpdateRulesList overwrites it with the full list.
 * The constructor that takes a default-rule factory first writes a file holding one default rule
 * when no file exists; the path-only constructor does neither.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    public class GenericRulesSerializer<Rule> : IGenericRulesSerializer<Rule>
    {
        private readonly string rulesFilePath;
        private readonly DataContractSerializerUtility<List<Rule>> serializer;
        private readonly DefaultRuleFactory<Rule> defaultRuleFactory;

        public GenericRulesSerializer(string rulesFilePath, DefaultRuleFactory<Rule> defaultRuleFactory)
                    : this(rulesFilePath)
        {
            this.defaultRuleFactory = defaultRuleFactory;
            EnsureRulesFileExists();
        }

        public GenericRulesSerializer(string rulesFilePath)
        {
            this.rulesFilePath = rulesFilePath;
            serializer = new DataContractSerializerUtility<List<Rule>>();
        }

        /// <summary>
        /// The whole list is written on every call; there is no partial update.
        /// </summary>
        public void UpdateRulesList(IEnumerable<Rule> ruleList)
        {
            serializer.Serialize(ruleList.ToList(), rulesFilePath);
        }

        public IEnumerable<Rule> GetRulesList()
        {
            return serializer.Deserialize(rulesFilePath);
        }

        #region Private methods

        private List<Rule> CreateDefaultRules()
        {
            return new List<Rule> { defaultRuleFactory.CreateDefaultRule() };
        }

        private void EnsureRulesFileExists()
        {
            if (!File.Exists(rulesFilePath))
            {
                serializer.Serialize(CreateDefaultRules(), rulesFilePath);
            }
        }
        #endregion
    }
}
