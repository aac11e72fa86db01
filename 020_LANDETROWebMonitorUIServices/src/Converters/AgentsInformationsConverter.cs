/*
 * Translates the model's sort column and sort order enums into their AgentsInformations
 * counterparts, matching case by case rather than by numeric value. Any value without a case
 * throws ArgumentOutOfRangeException.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public class AgentsInformationsConverter
    {
        /// <summary>
        /// Only three columns are mapped; for example, SortColumn.AgentsIP becomes SortColumns.IP.
        /// Any other SortColumn value falls to the default branch and throws.
        /// </summary>
        public static AgentsInformations.SortColumns ToSortColumn(LANDETRO.WebMonitor.UI.Services.Models.SortColumn sortColumn)
        {
            switch (sortColumn)
            {
                case SortColumn.AgentsIP:
                    {
                        return AgentsInformations.SortColumns.IP;
                    }

                case SortColumn.AgentsLastRequestTimeStamp:
                    {
                        return AgentsInformations.SortColumns.LastRequest;
                    }

                case SortColumn.AgentsVersion:
                    {
                        return AgentsInformations.SortColumns.Version;
                    }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// All three model orders map one to one, so Default is passed on as SortDefault rather
        /// than being resolved to ascending or descending here.
        /// </summary>
        public static AgentsInformations.SortOrder ToSortOrder(LANDETRO.WebMonitor.UI.Services.Models.SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case LANDETRO.WebMonitor.UI.Services.Models.SortOrder.Default:
                    {
                        return AgentsInformations.SortOrder.SortDefault;
                    }

                case LANDETRO.WebMonitor.UI.Services.Models.SortOrder.Ascending:
                    {
                        return AgentsInformations.SortOrder.SortAscending;
                    }

                case LANDETRO.WebMonitor.UI.Services.Models.SortOrder.Descending:
                    {
                        return AgentsInformations.SortOrder.SortDescending;
                    }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
