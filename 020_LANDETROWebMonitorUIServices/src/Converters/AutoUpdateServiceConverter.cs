/*
 * Translates enum values between the UI models and the auto-update service types, and between the
 * service's weekday enum and System.DayOfWeek. Each method is a switch that maps one value to its
 * counterpart and throws ArgumentOutOfRangeException for anything unlisted. Engine types go both
 * ways under two ToEngineType overloads, which the compiler picks by argument type. Status
 * messages go only from service to UI.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.AutoUpdate;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    /// <summary>
    /// Unlike the other converters here, these are plain static methods, not extension methods, so
    /// callers pass the value as an argument.
    /// </summary>
    public static class AutoUpdateServiceConverter
    {
        public static AutoUpdate.EngineType ToEngineType(Models.EngineType engineType)
        {
            // A switch on an enum gives no compile-time check that every member is handled, so a
            // member added to either enum reaches the throwing default until a case is added.
            switch (engineType)
            {
                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.BitDefender:
                    return AutoUpdate.EngineType.BitDefender;

                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.Kaspersky:
                    return AutoUpdate.EngineType.Kaspersky;

                // The names differ across the two enums here: the UI's BrightCloud is the
                // service's Categorization. Below, ProductUpdate likewise becomes PatchFiles.
                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.BrightCloud:
                    return AutoUpdate.EngineType.Categorization;

                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.AntiPhishing:
                    return AutoUpdate.EngineType.AntiPhishing;

                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.GaldeRel:
                    return AutoUpdate.EngineType.GaldeRel;

                case LANDETRO.WebMonitor.UI.Services.Models.EngineType.ProductUpdate:
                    return AutoUpdate.EngineType.PatchFiles;

                // Any UI engine value not among the six listed ends here, including an integer
                // cast to the enum.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Inverse of the overload above. Each of the six engines round-trips through the two
        /// methods, for example Categorization to BrightCloud and back to Categorization.
        /// </summary>
        public static Models.EngineType ToEngineType(AutoUpdate.EngineType engineType)
        {
            switch (engineType)
            {
                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.BitDefender:
                    return Models.EngineType.BitDefender;

                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.Kaspersky:
                    return Models.EngineType.Kaspersky;

                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.AntiPhishing:
                    return Models.EngineType.AntiPhishing;

                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.GaldeRel:
                    return Models.EngineType.GaldeRel;

                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.Categorization:
                    return Models.EngineType.BrightCloud;

                case LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType.PatchFiles:
                    return Models.EngineType.ProductUpdate;

                default:
                    throw new ArgumentOutOfRangeException("Cannot make the conversion");
            }
        }

        /// <summary>
        /// One-way mapping: each of the seven service status values becomes the UI value of the
        /// same name.
        /// </summary>
        public static Models.StatusMessage ToStatusMessage(AutoUpdate.StatusMessage statusMessage)
        {
            switch (statusMessage)
            {
                case AutoUpdate.StatusMessage.DownloadInProgress:
                    return Models.StatusMessage.DownloadInProgress;

                case AutoUpdate.StatusMessage.DownloadFinished:
                    return Models.StatusMessage.DownloadFinished;

                case AutoUpdate.StatusMessage.DownloadFailed:
                    return Models.StatusMessage.DownloadFailed;

                case AutoUpdate.StatusMessage.DownloadCanceled:
                    return Models.StatusMessage.DownloadCanceled;

                case AutoUpdate.StatusMessage.ApplyingPatch:
                    return Models.StatusMessage.ApplyingPatch;

                case AutoUpdate.StatusMessage.UpToDate:
                    return Models.StatusMessage.UpToDate;

                case AutoUpdate.StatusMessage.DownloadNotStarted:
                    return Models.StatusMessage.DownloadNotStarted;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// None has no weekday of its own and is treated as Sunday. Converting None and then
        /// passing the result to ToDayOfTheWeek therefore yields Sunday rather than None.
        /// </summary>
        public static DayOfWeek ToDayOfWeek(AutoUpdate.DaysOfTheWeek daysOfTheWeek)
        {
            switch (daysOfTheWeek)
            {
                case DaysOfTheWeek.None:
                case DaysOfTheWeek.Sunday:
                    return DayOfWeek.Sunday;

                case DaysOfTheWeek.Monday:
                    return DayOfWeek.Monday;

                case DaysOfTheWeek.Tuesday:
                    return DayOfWeek.Tuesday;

                case DaysOfTheWeek.Wednesday:
                    return DayOfWeek.Wednesday;

                case DaysOfTheWeek.Thursday:
                    return DayOfWeek.Thursday;

                case DaysOfTheWeek.Friday:
                    return DayOfWeek.Friday;

                case DaysOfTheWeek.Saturday:
                    return DayOfWeek.Saturday;

                // Any value other than None and the seven named days throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// All seven DayOfWeek members are covered, so only an out-of-range cast such as
        /// (DayOfWeek)7 reaches the throwing default.
        /// </summary>
        public static AutoUpdate.DaysOfTheWeek ToDayOfTheWeek(DayOfWeek daysOfWeek)
        {
            switch (daysOfWeek)
            {
                case DayOfWeek.Sunday:
                    return AutoUpdate.DaysOfTheWeek.Sunday;

                case DayOfWeek.Monday:
                    return AutoUpdate.DaysOfTheWeek.Monday;

                case DayOfWeek.Tuesday:
                    return AutoUpdate.DaysOfTheWeek.Tuesday;

                case DayOfWeek.Wednesday:
                    return AutoUpdate.DaysOfTheWeek.Wednesday;

                case DayOfWeek.Thursday:
                    return AutoUpdate.DaysOfTheWeek.Thursday;

                case DayOfWeek.Friday:
                    return AutoUpdate.DaysOfTheWeek.Friday;

                case DayOfWeek.Saturday:
                    return AutoUpdate.DaysOfTheWeek.Saturday;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
