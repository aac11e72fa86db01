using System;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Gives user names the DOMAIN\user form the Windows account calls take: a name without a
    /// domain, or with "." as its domain, is an account of this machine. A user@domain name stays
    /// as it is.
    /// </summary>
    [Export(typeof(UserAndMachineNameConverter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class ServiceAccountNameConverter : UserAndMachineNameConverter
    {
        public string ConvertUserName(string userName)
        {
            if (userName.Contains("@"))
            {
                return userName;
            }

            int separator = userName.IndexOf('\\');
            string domain = separator < 0 || userName.Substring(0, separator) == "." ? Environment.MachineName : userName.Substring(0, separator);
            return domain + "\\" + userName.Substring(separator + 1);
        }

        public Credentials ConvertCredentials(Credentials credentials)
        {
            return new Credentials { UserName = this.ConvertUserName(credentials.UserName), Password = credentials.Password };
        }
    }
}
