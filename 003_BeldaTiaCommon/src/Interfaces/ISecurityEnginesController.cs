using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ISecurityEnginesController
    {
        /// <summary>
        /// Returns whether the given engine is enabled.
        /// </summary>
        bool GetAntivirusEngineState(EngineType engine);

		/// <summary>
		/// Enable or disable one of the AV engines.
		/// This is set in the "System Settings" section as Security Engines.
		/// </summary>
		/// <param name="engine">Which of the available Antivirus engines is being described.</param>
		/// <param name="newState">Should the engine be enabled or disabled.</param>
        void SetAntivirusEngineState(EngineType engine, bool newState);

        /// <summary>
        /// Returns whether the WebGradeOnlineLookup is enabled or not.
        /// </summary>
        bool IsWebGradeOnlineLookupEnabled();

        /// <summary>
        /// The settings are read and replaced as a whole object.
        /// </summary>
        KasperskySettings GetKasperskySettings();

        void SetKasperskySettings(KasperskySettings newKasperskySettings);

        /// <summary>
        /// Blocks the caller until the given engine's extension has started.
        /// </summary>
        void WaitForExtensionStart(EngineType engineType);
    }
}
