/*
 * Holds a user name and password pair, and defines three exceptions that carry the user name
 * involved. Each exception builds its Message from its constructor arguments with String.Format.
 * It keeps those arguments in private fields exposed through read-only properties, so handlers can
 * read the user name, and for WrongPasswordException the target, without parsing the text. For
 * example, new UserNotFoundException("admin") has the Message "unable to find username: admin".
 */
using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public class Credentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }

    public class WrongPasswordException : Exception
    {
        private string userName;

        public string UserName
        {
            get { return userName; }
        }

        private string target;

        public string Target
        {
            get { return target; }
        }
        
        /// <summary>
        /// A null userName or target appears as empty text in the message but stays null in its
        /// property.
        /// </summary>
        public WrongPasswordException(string userName, string target)
            : base(String.Format("unable to set credentials for user {0} for service: {1}, wrong password", userName, target))
        {
            this.target = target;
            this.userName = userName;
        }

    }

    public class UserNotFoundException : Exception
    {
        private string userName;

        public string UserName
        {
            get
            {
                return userName;
            }
        }

        public UserNotFoundException(string userName)
            : base(String.Format("unable to find username: {0}", userName))
        {
            this.userName = userName;
        }
    }

    public class UserNotAnAdministratorException : Exception
    {
        private string userName;

        public string UserName
        {
            get
            {
                return userName;
            }
        }

        public UserNotAnAdministratorException(string userName)
            : base(String.Format("{0} is not an administrator", userName))
        {
            this.userName = userName;
        }
    }

}
