/*
 * Switches the web UI between Windows and anonymous authentication by editing two XML files in the
 * application's WebUI folder. WebServer.config has its anonymous and Windows authentication
 * "enabled" flags set opposite to each other. Web.config has its system.web authorization element
 * emptied, and gets a deny rule for anonymous users when Windows authentication is on. A missing
 * file is skipped, a read-only flag is cleared before saving, and one lock serializes the whole
 * update.
 */
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;
using System.IO;
using System.Xml;
using BeldaTia.Common.Utils;
using System.Diagnostics;


namespace BeldaTia.AccessControl
{
	/// <summary>
	/// Component that manages the Web server.
	/// </summary>
	[Export(typeof(IWebServerManager))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class WebServerManager : IWebServerManager
	{
		private const string WebConfigFileName = "Web.config";
		private const string WebServerConfigFileName = "WebServer.config";
		private const string BeldaTiaUIFolderName = "WebUI";
		
		/// <summary>
		/// The export is shared, so one instance serves all callers; the lock keeps two updates
		/// from interleaving their reads and writes of the same files.
		/// </summary>
		private readonly object syncObject = new object();

		/// <summary>
		/// Gets or sets the general settings interface.
		/// </summary>
		/// <value>
		/// The general settings interface.
		/// </value>
		[Import]
		public IGeneralSettings GeneralSettings { get; set; }

		/// <summary>
		/// Updates the windows authentication state.
		/// </summary>
		/// <param name="authenticationState">if set to <c>true</c> windows authentication is enabled otherwise disabled.</param>
		public void UpdateWindowsAuthenticationState(bool authenticationState)
		{
			lock (syncObject)
			{
				// changing the web server windows and anonymous authentication state
				string webServerConfigPath = Path.Combine(GeneralSettings.GetApplicationInfo().ApplicationPath, BeldaTiaUIFolderName, WebServerConfigFileName);
				if (File.Exists(webServerConfigPath))
				{
					XmlDocument webServerConfigDoc = new XmlDocument();
					webServerConfigDoc.Load(webServerConfigPath);

					// Takes the second-to-last location element of the configuration as the one
					// holding the UI's authentication settings.
					XmlNode beldaTiaLocation = webServerConfigDoc.SelectNodes("configuration/location")[webServerConfigDoc.SelectNodes("configuration/location").Count - 2];

					XmlNode anonymousAuthenticationNode = beldaTiaLocation.SelectSingleNode("system.webServer/security/authentication/anonymousAuthentication");
					XmlNode windowsAuthenticationNode = beldaTiaLocation.SelectSingleNode("system.webServer/security/authentication/windowsAuthentication");


					// Exactly one scheme is left enabled: true turns anonymous off and Windows on,
					// and false does the reverse.
					if (authenticationState)
					{
						anonymousAuthenticationNode.Attributes["enabled"].Value = "false";
						windowsAuthenticationNode.Attributes["enabled"].Value = "true";

					}
					else
					{
						anonymousAuthenticationNode.Attributes["enabled"].Value = "true";
						windowsAuthenticationNode.Attributes["enabled"].Value = "false";
					}

					// Without clearing the flag, saving over a read-only file would fail.
					RemoveReadOnlyAttributeFromFile(webServerConfigPath);
					webServerConfigDoc.Save(webServerConfigPath);
				}

				string webConfigPath = Path.Combine(GeneralSettings.GetApplicationInfo().ApplicationPath, BeldaTiaUIFolderName, WebConfigFileName);
				// changing the web access state
				if (File.Exists(webConfigPath))
				{
					XmlDocument webConfigDoc = new XmlDocument();
					webConfigDoc.Load(webConfigPath);

					XmlNode authorizationNode = webConfigDoc.SelectSingleNode("configuration/system.web/authorization");
					// RemoveAll drops every child and attribute of the element, so any existing
					// allow or deny entries are lost. When authentication is off, the element is
					// left empty.
					authorizationNode.RemoveAll();

					if (authenticationState)
					{
						// In ASP.NET authorization, users="?" denotes anonymous users, so only
						// authenticated callers get through.
						XmlNode authorizationNodeToAdd = webConfigDoc.CreateNode(XmlNodeType.Element, "deny", null);
						XmlAttribute authorizationNodeToAddAttribute = webConfigDoc.CreateAttribute("users");
						authorizationNodeToAddAttribute.Value = "?";
						authorizationNodeToAdd.Attributes.Append(authorizationNodeToAddAttribute);
						authorizationNodeToAdd.Attributes["users"].Value = "?";
						authorizationNode.AppendChild(authorizationNodeToAdd);
					}

					RemoveReadOnlyAttributeFromFile(webConfigPath);
					webConfigDoc.Save(webConfigPath);
				}
				// Logged at Verbose level, which the Warning-level trace source filters out unless
				// its level is raised.
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Changed web server windows authentication state to {0}", authenticationState);
			}
		}

		/// <summary>
		/// Removes Read-Only attribute from file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		private void RemoveReadOnlyAttributeFromFile(string filePath)
		{
			// Clears only the read-only bit and keeps the file's other attributes.
			if (File.GetAttributes(filePath).HasFlag(FileAttributes.ReadOnly))
			{
				FileAttributes attributes = File.GetAttributes(filePath) & ~FileAttributes.ReadOnly;
				File.SetAttributes(filePath, attributes);
			}
		}
	}
}
