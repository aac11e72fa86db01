using System;
using System.Collections.Generic;

namespace BeldaTia.ExtensionsController
{
    static class Constants
    {
        /// <summary>
        /// Retry count used with engine start attempts.
        /// </summary>
        public const int EngineRetryCount = 600;
        public const int UpdateTimeoutMilliseconds = 2000;
        
        public static readonly TimeSpan CommunicationsTimeout = new TimeSpan(0, 0, 5);

        /// <summary>
        /// How long a call to an engine process's pipe may wait to connect or for an answer.
        /// </summary>
        public static readonly TimeSpan ThriftExtensionsCommunicationTimeout = new TimeSpan(0, 0, 5);

        public static readonly string AntiPhishingFolderName = "AntiPhishing";

        /// <summary>
        /// An empty folder name makes Path.Combine yield the root folder itself.
        /// </summary>
        public static readonly string GaldeRelFolderName = "";

        public static readonly  List<string> GaldeRelFiles = new List<string>() { "ttfilterrulesdomains.dat", "ttfilterrulesurls.dat" };

        public static readonly string AntiPhishingFileName = "current_revision";
    }
}
