/*
 * Holds the on/off state of the security engines, together with their Kaspersky and WebGrade
 * options, as one settings object read through SecuritySettingsSerializer and cached. One shared
 * MEF instance is exported under both interfaces, so every consumer works on the same cache. Each
 * public method takes settingsLock and calls InitializeSettings first. Each setter changes the
 * cached object and then writes the whole object back through the serializer.
 */
using System;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (WebGradeConfigurationNotifier))]
    [Export(typeof (SecurityEnginesStateHolder))]
    public class SecurityEngines : SecurityEnginesStateHolder, WebGradeConfigurationNotifier
    {
        /// <summary>
        /// Serializes every read and write of settings, including the save that follows each
        /// change.
        /// </summary>
        private readonly object settingsLock = new object();
        private SecurityEnginesSettings settings;
        private SecuritySettingsSerializer serializer;

        [ImportingConstructor]
        public SecurityEngines(IGeneralSettings generalSettings)
        {
            this.serializer = new SecuritySettingsSerializer(generalSettings);
            // Loads once at construction; later calls reload only while settings is still null.
            this.InitializeSettings();
        }
             
        #region SecurityEnginesStateHolder Members
        public void SetSecurityEngineState(EngineType engine, bool newState)
        {
            lock (this.settingsLock)
            {
                this.InitializeSettings();

                switch (engine)
                {
                    case EngineType.BitDefender:
                        this.settings.IsBitDefenderEnabled = newState;
                        break;
                    case EngineType.Kaspersky:
                        // Assumes KasperskySettings was present in the
                        // loaded settings; unlike online lookup, no null check is made here.
                        this.settings.KasperskySettings.IsKasperskyEnabled = newState;
                        break;
                    case EngineType.AntiPhishing:
                        this.settings.IsAntiPhishingEnabled = newState;
                        break;
                    case EngineType.GaldeRel:
                        this.settings.IsGaldeRelEnabled = newState;
                        break;
                    case EngineType.WebGrade:
                        // Stored data may lack WebGrade settings, so they are created before the
                        // flag is set.
                        this.InitializeWebGradeSettingsIfNeeded();
                        this.settings.WebGradeSettings.IsWebGradeEnabled = newState;
                        break;
                    default:
                        // Vipre has no case here, so setting its state ends in default and throws.
                        throw new ArgumentOutOfRangeException("Invalid security engine: " + engine);
                }

                // Saves the whole settings object, not just the changed flag.
                this.serializer.SetSecurityEngineSettings(this.settings);
            }
        }

        public bool GetSecurityEngineState(EngineType engine)
        {
            lock (this.settingsLock)
            {
                this.InitializeSettings();

                switch (engine)
                {
                    case EngineType.BitDefender:
                        return this.settings.IsBitDefenderEnabled;
                    case EngineType.Kaspersky:
                        return this.settings.KasperskySettings.IsKasperskyEnabled;
                    case EngineType.AntiPhishing:
                        return this.settings.IsAntiPhishingEnabled;
                    case EngineType.GaldeRel:
                        return this.settings.IsGaldeRelEnabled;
                    case EngineType.WebGrade:
                        // Absent WebGrade settings read as disabled.
                        return this.settings.WebGradeSettings != null && this.settings.WebGradeSettings.IsWebGradeEnabled;
                    case EngineType.Vipre:
                        // The settings hold no switch for Vipre, whose engine factory asks: it is off.
                        return false;
                    default: throw new ArgumentOutOfRangeException("Invalid security engine: " + engine);
                }
            }
        }

        public bool IsWebGradeOnlineLookupEnabled()
        {
            bool isOnlineLookupEnabled = false;
            lock (this.settingsLock)
            {
                this.InitializeSettings();
                if (this.settings.WebGradeSettings != null)
                {
                    isOnlineLookupEnabled = this.settings.WebGradeSettings.IsOnlineLookupEnabled;
                }
            }

            // False when the WebGrade settings are absent.
            return isOnlineLookupEnabled;
        }

        public KasperskySettings GetKasperskySettings()
        {
            KasperskySettings kasperskySettings;

            lock (this.settingsLock)
            {
                this.InitializeSettings();

                // Returns a copy, so a caller who changes it doesn't alter the cached settings
                // without going through SetKasperskySettings.
                kasperskySettings = new KasperskySettings
                {
                    IsKasperskyEnabled = this.settings.KasperskySettings.IsKasperskyEnabled,
                    BlockCorrupted = this.settings.KasperskySettings.BlockCorrupted,
                    BlockPasswordProtected = this.settings.KasperskySettings.BlockPasswordProtected,
                    BlockSuspicious = this.settings.KasperskySettings.BlockSuspicious
                };
            }

            return kasperskySettings;
        }

        public void SetKasperskySettings(KasperskySettings newKasperskySettings)
        {
            lock (this.settingsLock)
            {
                this.InitializeSettings();

                // Only the three Block options are copied. IsKasperskyEnabled stays as it is and
                // changes only through SetSecurityEngineState.
                this.settings.KasperskySettings.BlockCorrupted = newKasperskySettings.BlockCorrupted;
                this.settings.KasperskySettings.BlockPasswordProtected = newKasperskySettings.BlockPasswordProtected;
                this.settings.KasperskySettings.BlockSuspicious = newKasperskySettings.BlockSuspicious;

                this.serializer.SetSecurityEngineSettings(this.settings);
            }
        }
        #endregion

        private void InitializeSettings()
        {
            if (this.settings == null)
            {
                // Reads from storage only while settings is null; after that, every call reuses
                // the cached object.
                this.settings = this.serializer.GetSecurityEngineSettings();
            }
        }

        public void SetOnlineLookupState(bool isEnabled)
        {
            lock (this.settingsLock)
            {
                this.InitializeSettings();
                // Creates the WebGrade settings on demand, so online lookup can be switched on
                // even when none were stored.
                this.InitializeWebGradeSettingsIfNeeded();

                this.settings.WebGradeSettings.IsOnlineLookupEnabled = isEnabled;
                this.serializer.SetSecurityEngineSettings(this.settings);
            }
        }

        private void InitializeWebGradeSettingsIfNeeded()
        {
            if (this.settings.WebGradeSettings == null)
            {
                // The new object takes its type's default values and is saved by the caller's next
                // write.
                this.settings.WebGradeSettings = new WebGradeSettings();
            }
        }
    }
}
