/*
 * Copies the engine type's last auto-update time from the update settings manager into each
 * extension that the engine factories prepare.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
	[Export(typeof(ExtensionPreparer))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	class LastUpdateExtensionPreparer : ExtensionPreparer
	{
		IAutoUpdateSettingsManager updateSettingsManager;

		[ImportingConstructor]
		public LastUpdateExtensionPreparer(IAutoUpdateSettingsManager updateSettingsManager)
		{
			this.updateSettingsManager = updateSettingsManager;
		}

		public void Prepare(Extension target)
		{
			var updateStatus = updateSettingsManager.GetAutoUpdateStatus(target.Type);
			System.DateTime lastUpdate = updateStatus.LastUpdated;
			// `ProcessExtension` passes this value on its command line at `Start`, while
			// `FilterExtension` ignores it.
			target.SetLastUpdate(lastUpdate);
		}
	}
}
