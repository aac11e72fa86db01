/*
 * Converts languages in both directions between the GeneralSettings.SupportedLanguages enum and
 * the UI model's Language enum. Each direction lists the same fourteen languages by name, so
 * converting a listed value one way and back returns the value it started from. Any value without
 * a case, such as an integer cast to either enum, throws ArgumentOutOfRangeException, so a
 * language added to one enum must be added to both switches to round-trip.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class GeneralSettingsServiceConverter
    {
        /// <summary>
        /// Any SupportedLanguages value with no case here fails with ArgumentOutOfRangeException
        /// rather than falling back to English or another default, so callers must handle or avoid
        /// that exception.
        /// </summary>
        public static Language ToLanguage(GeneralSettings.SupportedLanguages supportedLanguage)
        {
            switch (supportedLanguage)
            {
                // English is only one of the fourteen cases. The switch gives it no priority, and
                // it is not used as a fallback.
                case GeneralSettings.SupportedLanguages.English:
                    {
                        return Language.English;
                    }

                case GeneralSettings.SupportedLanguages.SimplifiedChinese:
                    {
                        return Language.SimplifiedChinese;
                    }

                case GeneralSettings.SupportedLanguages.TraditionalChinese:
                    {
                        return Language.TraditionalChinese;
                    }

                case GeneralSettings.SupportedLanguages.French:
                    {
                        return Language.French;
                    }

                case GeneralSettings.SupportedLanguages.German:
                    {
                        return Language.German;
                    }

                case GeneralSettings.SupportedLanguages.Italian:
                    {
                        return Language.Italian;
                    }

                case GeneralSettings.SupportedLanguages.Russian:
                    {
                        return Language.Russian;
                    }

                case GeneralSettings.SupportedLanguages.Spanish:
                    {
                        return Language.Spanish;
                    }

                case GeneralSettings.SupportedLanguages.Arabic:
                    {
                        return Language.Arabic;
                    }

                case GeneralSettings.SupportedLanguages.Dutch:
                    {
                        return Language.Dutch;
                    }

                // Portugese is spelled this way in both enums, and the case labels must match
                // those member names exactly for the code to compile.
                case GeneralSettings.SupportedLanguages.Portugese:
                    {
                        return Language.Portugese;
                    }

                case GeneralSettings.SupportedLanguages.Polish:
                    {
                        return Language.Polish;
                    }

                case GeneralSettings.SupportedLanguages.Turkish:
                    {
                        return Language.Turkish;
                    }

                case GeneralSettings.SupportedLanguages.Czech:
                    {
                        return Language.Czech;
                    }

                // The exception carries no parameter name or message, so the caller learns only
                // that the language value was out of range, not which value it was.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirrors ToLanguage with the same fourteen cases in the same order. For example,
        /// Language.Czech gives SupportedLanguages.Czech, and passing that result to ToLanguage
        /// gives Language.Czech again.
        /// </summary>
        public static GeneralSettings.SupportedLanguages ToSupportedLanguage(Language language)
        {
            switch (language)
            {
                case Language.English:
                    {
                        return GeneralSettings.SupportedLanguages.English;
                    }

                case Language.SimplifiedChinese:
                    {
                        return GeneralSettings.SupportedLanguages.SimplifiedChinese;
                    }

                case Language.TraditionalChinese:
                    {
                        return GeneralSettings.SupportedLanguages.TraditionalChinese;
                    }

                case Language.French:
                    {
                        return GeneralSettings.SupportedLanguages.French;
                    }

                case Language.German:
                    {
                        return GeneralSettings.SupportedLanguages.German;
                    }

                case Language.Italian:
                    {
                        return GeneralSettings.SupportedLanguages.Italian;
                    }

                case Language.Russian:
                    {
                        return GeneralSettings.SupportedLanguages.Russian;
                    }

                case Language.Spanish:
                    {
                        return GeneralSettings.SupportedLanguages.Spanish;
                    }

                case Language.Arabic:
                    {
                        return GeneralSettings.SupportedLanguages.Arabic;
                    }

                case Language.Dutch:
                    {
                        return GeneralSettings.SupportedLanguages.Dutch;
                    }

                case Language.Portugese:
                    {
                        return GeneralSettings.SupportedLanguages.Portugese;
                    }

                case Language.Polish:
                    {
                        return GeneralSettings.SupportedLanguages.Polish;
                    }

                case Language.Turkish:
                    {
                        return GeneralSettings.SupportedLanguages.Turkish;
                    }

                case Language.Czech:
                    {
                        return GeneralSettings.SupportedLanguages.Czech;
                    }

                // Reached for any Language value outside the fourteen cases above, so callers
                // converting unchecked input should validate it first or expect this exception.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
