using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces 
{
	/// <summary>
	/// Interface implemented by all the managers that need to store and load autoupdate settings
	/// </summary>
	public interface IAutoUpdateSettings
	{
		/// <summary>
		/// Updates the autoupdate engines settings
		/// </summary>
		/// <param name="engineType">Engine type</param>
		/// <param name="settings">Autoupdate engine settings</param>
		/// <returns>True in case of success, false otherwise</returns>
		bool SetAutoUpdateSettings(EngineType engineType, EngineAutoUpdateSettings settings);
		/// <summary>
		/// Gets the autoupdate engine settings
		/// </summary>
		/// <param name="engineType">Engine type</param>
		/// <returns>Engines settings</returns>
		EngineAutoUpdateSettings GetAutoUpdateSettings(EngineType engineType);
	}
}
