namespace BeldaTia.ConfigManager
{
    using System.ComponentModel.Composition;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    /// <summary>
    /// Holds information related to the security engines.
    /// </summary>
    [Export(typeof(ISecurityEnginesController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SecurityEnginesController : ISecurityEnginesController
    {
        /// <summary>
        /// A private lock object covers both the state holder and the notifier, so the stored
        /// engine state and the extension calls change together.
        /// </summary>
        private readonly object settingsLock = new object();
        private readonly SecurityEnginesStateHolder avStateHolder;
        private readonly ExtensionsEngineStateNotifier notifier;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityEnginesController"/> class.
        /// </summary>
        /// <param name="avStateHolder">The holder that contains the information about security engines.</param>
        /// <param name="notifier">The object responsible for notifying extensions to the new engines.</param>
        [ImportingConstructor]
        public SecurityEnginesController(
            SecurityEnginesStateHolder avStateHolder,
            ExtensionsEngineStateNotifier notifier)
        {
            this.avStateHolder = avStateHolder;
            this.notifier = notifier;
        }

        /// <summary>
        /// This is called only while settingsLock is held, so notifications go out in the same
        /// order that states are stored.
        /// </summary>
        private void SetExtensionState(EngineType engine, bool newState)
        {
            if (newState)
            {
                this.notifier.EnableExtension(engine);
            }
            else
            {
                this.notifier.DisableExtension(engine);
            }
        }

        /// <summary>
        /// Gets the state of an antivirus engine.
        /// </summary>
        /// <param name="engine">The engine identifier.</param>
        /// <returns>True if the engine is enabled; false otherwise.</returns>
        public bool GetAntivirusEngineState(EngineType engine)
        {
            lock (this.settingsLock)
            {
                return this.avStateHolder.GetSecurityEngineState(engine);
            }
        }

        /// <summary>
        /// Sets the state of an antivirus engine.
        /// </summary>
        /// <param name="engine">The antivirus engine identifier.</param>
        /// <param name="newState">If true the engine will be enabled; otherwise it will be disabled.</param>
        public void SetAntivirusEngineState(EngineType engine, bool newState)
        {
            lock (this.settingsLock)
            {
                // The state is stored before the extension is told. Both steps sit under one lock,
                // so two concurrent calls cannot leave the stored state and the extension state
                // disagreeing.
                this.avStateHolder.SetSecurityEngineState(engine, newState);
                this.SetExtensionState(engine, newState);
            }
        }

        /// <summary>
        /// Gets the settings related to Kaspersky scan engine.
        /// </summary>
        /// <returns>The Kaspersky settings.</returns>
        public KasperskySettings GetKasperskySettings()
        {
            lock (this.settingsLock)
            {
                return this.avStateHolder.GetKasperskySettings();
            }
        }

        /// <summary>
        /// Sets the Kaspersky security engine settings.
        /// </summary>
        /// <param name="newKasperskySettings">The new Kaspersky security engine settings.</param>
        public void SetKasperskySettings(KasperskySettings newKasperskySettings)
        {
            lock (this.settingsLock)
            {
                // Changing Kaspersky settings does not notify any extension; only enabling or
                // disabling an engine does.
                this.avStateHolder.SetKasperskySettings(newKasperskySettings);
            }
        }

        /// <summary>
        /// Checks if the web grade online lookup is enabled.
        /// </summary>
        /// <returns>True if the WebGrade is enabled; false otherwise.</returns>
        public bool IsWebGradeOnlineLookupEnabled()
        {
            lock (this.settingsLock)
            {
                return this.avStateHolder.IsWebGradeOnlineLookupEnabled();
            }
        }

        /// <summary>
        /// Performs the blocking wait until the extension with the specified identifier starts.
        /// </summary>
        /// <param name="engineType">Type of the engine.</param>
        public void WaitForExtensionStart(EngineType engineType)
        {
            // This wait blocks and takes no lock. If it held settingsLock, every other getter and
            // setter would stall until the extension started.
            this.notifier.WaitForExtensionStart(engineType);
        }
    }
}
