using System;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// Subscribers to LicensingChange are notified when the license type changes.
	/// </summary>
	public interface LicensingController
	{
		/// <summary>
		/// The event carries the new license type in LicensingChangeArgs.
		/// </summary>
		event EventHandler<LicensingChangeArgs> LicensingChange;
		/// <summary>
		/// Current license information that it is known to the object.
		/// </summary>
		LicensingInformation LincensingInformation { get; }
		/// <summary>
		/// Trigger this method to notify the component controlling the licensing that something was 
		/// changed and the behavior of the application should be changed.
		/// </summary>
		void HandleLicenseKeyChange();
		/// <summary>
		/// Toggle enable/disable of control engines.
		/// </summary>
		void ToggleEnginesState(bool enable);
	}
}
