/*
 * Extension methods that turn AgentPolicies into an XmlDocument and read them back from a file.
 * Serialize writes to an in-memory stream without namespace prefixes or an XML declaration, then
 * reloads that stream as a document. Deserialize uses Serialize to seed a missing file with an
 * empty policy set before it reads.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager.Utilities
{
	internal static class XmlExtensions
	{
		public static XmlDocument Serialize(this AgentPolicies agentPolicies)
		{
			var retDoc = new XmlDocument();

			var serializer = new XmlSerializer(typeof(AgentPolicies));
			var ns = new XmlSerializerNamespaces();
			ns.Add(string.Empty, string.Empty);
			using (var ms = new MemoryStream())
			{
				var settings = new XmlWriterSettings
				               	{
				               		OmitXmlDeclaration = true,
				               		Indent = true
				               	};
				var tw = XmlWriter.Create(ms, settings);
				serializer.Serialize(tw, agentPolicies, ns);
				ms.Flush();
				// The stream must be rewound so that Load reads from the start of what was just
				// written.
				ms.Seek(0, SeekOrigin.Begin);
				retDoc.Load(ms);
				tw.Close();
			}
			return retDoc;
		}

		public static AgentPolicies Deserialize(this AgentPolicies agentPolicies, string path)
		{
			var serializer = new XmlSerializer(typeof (AgentPolicies));
			if (!File.Exists(path))
			{
				// Create empty file.
				Serialize(new AgentPolicies()).Save(path);
			}

			XmlReader reader = XmlReader.Create(path);
			var policyCollection = serializer.Deserialize(reader) as AgentPolicies;
			reader.Close();
			return policyCollection;
		}
	}
}
