using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// The security dashboard's counts, their averages per time-scale unit, the top virus and the
    /// charts of the three kinds of violation.
    /// </summary>
    public class SecurityNuggets
    {
        public int MaliciosSites { get; set; }

        public int MaliciosSitesAverage { get; set; }

        public int PhishingSites { get; set; }

        public int PhishingSitesAverage { get; set; }

        public int InfectedFiles { get; set; }

        public int InfectedFilesAverage { get; set; }

        public string TopVirus { get; set; }

        public IEnumerable<ChartData> InfectedFilesChartData { get; set; }

        public IEnumerable<ChartData> MaliciosSitesChartData { get; set; }

        public IEnumerable<ChartData> PhishingSitesChartData { get; set; }
    }

    /// <summary>
    /// Security violations of one entity (user, policy, virus, ...).
    /// </summary>
    public class SecurityStatistic
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long Breached { get; set; }

        public int Users { get; set; }

        public int Infected { get; set; }

        public int Malicious { get; set; }

        public int Phishing { get; set; }
    }
}
