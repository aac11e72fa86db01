/*
 * These tests cover the anonymizer composed from the MEF catalog together with a settings export
 * that turns anonymization on. AnonymizationEnabledSettings derives from RealProxy: its
 * transparent proxy acts as IGeneralSettings, and each call on it arrives at Invoke as a message.
 * The theory checks that two entities get different pseudonyms, that upper-casing the input gives
 * the same pseudonym, and that each pseudonym maps back. The fact test checks that tagged users in
 * a message are replaced by those same pseudonyms.
 */
using System.ComponentModel.Composition;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.DataAnonymizer.Tests
{
    /// <summary>
    /// Exports the general settings that the anonymizer imports, with anonymization switched on;
    /// every other member answers its type's default.
    /// </summary>
    public class AnonymizationEnabledSettings : RealProxy
    {
        /// <summary>
        /// Passing the interface type makes the transparent proxy implement IGeneralSettings.
        /// </summary>
        public AnonymizationEnabledSettings() : base(typeof(IGeneralSettings)) { }

        [Export(typeof(IGeneralSettings))]
        public IGeneralSettings Settings
        {
            get { return (IGeneralSettings)GetTransparentProxy(); }
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            // Calls are matched on the method name alone, so every overload of that name gets the
            // enabled settings and any other method gets null.
            object result = call.MethodName == "GetAnonimizationSettings" ? new AnonimizationSettings { Enabled = true } : null;
            // The answer carries no out arguments and keeps the caller's logical call context.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    public class DataAnonymizerTests
    {
        [Import]
        public IDataAnonymizer Anonymizer { get; set; }

        public DataAnonymizerTests()
        {
            // xUnit creates a new instance of the class for each test, so the composition runs
            // once per test.
            CatalogManager.Instance.ComposeParts(this);
        }

        [Theory]
        [InlineData(EntityType.User, "DOMAIN\\alice", "DOMAIN\\bob")]
        [InlineData(EntityType.IP, "10.0.0.1", "10.0.0.2")]
        [InlineData(EntityType.Group, "Sales", "Support")]
        public void EachEntityGetsItsOwnPseudonymThatMapsBack(EntityType type, string first, string second)
        {
            string firstPseudonym = Anonymizer.AnonymizeEntity(type, first);
            string secondPseudonym = Anonymizer.AnonymizeEntity(type, second);

            Assert.NotEqual(first, firstPseudonym);
            Assert.NotEqual(firstPseudonym, secondPseudonym);
            // An upper-cased name must map to the same pseudonym as the original.
            Assert.Equal(firstPseudonym, Anonymizer.AnonymizeEntity(type, first.ToUpperInvariant()));
            Assert.Equal(first, Anonymizer.DeAnonymizeEntity(type, firstPseudonym));
            Assert.Equal(second, Anonymizer.DeAnonymizeEntity(type, secondPseudonym));
        }

        [Fact]
        public void TaggedUsersInAMessageAreRewritten()
        {
            string message = "Login by {user=carol} then by {user=dave}";

            Assert.True(new UserMessageAnoymizer().AnonymizeUserInMessage(ref message, Anonymizer, false, false));

            string carol = Anonymizer.AnonymizeEntity(EntityType.User, "carol");
            string dave = Anonymizer.AnonymizeEntity(EntityType.User, "dave");
            // Each {user=...} tag is replaced, in order, by that user's pseudonym in double
            // quotes.
            Assert.Equal(string.Format("Login by \"{0}\" then by \"{1}\"", carol, dave), message);
        }
    }
}
