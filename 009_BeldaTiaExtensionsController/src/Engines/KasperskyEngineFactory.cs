/*
 * Builds the two Kaspersky engine extensions, each a `ProcessExtension` rooted in its own
 * subfolder of the application path with its own controller address. Both share the same
 * executable and version file settings. The enabled flag is read once, when the constructor runs,
 * and every imported preparer is run on each extension before it is returned.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.IO;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController.Engines
{
	[Export(typeof(EngineFactory))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class KasperskyEngineFactory : EngineFactory
	{
		private string applicationPath;
		private bool isEnabled;
		private IEnumerable<ExtensionPreparer> preparers;

		[ImportingConstructor]
		public KasperskyEngineFactory(IGeneralSettings generalSettings, SecurityEnginesStateHolder stateHolder, [ImportMany(typeof(ExtensionPreparer))]IEnumerable<ExtensionPreparer> preparers)
		{
			this.applicationPath = generalSettings.GetApplicationPath();
			// Captured once here, so a later change in the state holder is not seen by extensions
			// created after this point.
			isEnabled = stateHolder.GetSecurityEngineState(EngineType.Kaspersky);
			this.preparers = preparers;
		}

		public EngineType Type
		{
			get
			{
				return EngineType.Kaspersky;
			}
		}

		public Extension GetFirstInstance()
		{
			string firstInstancePath = Path.Combine(applicationPath, Properties.Settings.Default.KasperskyFirstInstanceSubfolder);
			ProcessExtension extension = new ProcessExtension(EngineType.Kaspersky, new ExtensionFileInfo(firstInstancePath,
				Properties.Settings.Default.KasperskyFirstInstanceControllerAddress,
				Properties.Settings.Default.Kaspersky,
				Properties.Settings.Default.KasperskyFile),
				new ExtensionFileVersionIncAv2(firstInstancePath, Properties.Settings.Default.KasperskyVersionFile),
				isEnabled);
			// Preparers run after construction so that values such as the last update time are set
			// before `Start` reads them.
			PrepareExtension(extension);
			return extension;
		}

		public Extension GetSecondInstance()
		{
			string secondInstancePath = Path.Combine(applicationPath, Properties.Settings.Default.KasperskySecondInstanceSubfolder);
			ProcessExtension extension = new ProcessExtension(EngineType.Kaspersky, new ExtensionFileInfo(secondInstancePath,
				Properties.Settings.Default.KasperskySecondInstanceControllerAddress,
				Properties.Settings.Default.Kaspersky,
				Properties.Settings.Default.KasperskyFile),
				new ExtensionFileVersionIncAv2(secondInstancePath, Properties.Settings.Default.KasperskyVersionFile),
				isEnabled);
			PrepareExtension(extension);
			return extension;
		}

		private void PrepareExtension(Extension target)
		{
			// With no imported preparers the extension is returned unchanged.
			foreach (ExtensionPreparer preparer in preparers)
			{
				preparer.Prepare(target);
			}
		}
	}
}
