/*
 * Defines the types used to report sign-in failures. Three data contracts carry a user name, plus
 * a target for a wrong password, across the service boundary, and Credentials carries a user name
 * and password. Three matching exceptions hold the same values in-process, build a readable
 * message in their constructors and expose the values through read-only properties.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WrongPasswordFault
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Target { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserNotFoundFault
    {
        [DataMember]
        public string UserName { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserNotAdministratorFault
    {
        [DataMember]
        public string UserName { get; set; }
    }

    /// <summary>
    /// Contains user authentication details
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Credentials
    {
        /// <summary>
        /// User name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [DataMember]
        public string Password { get; set; }
    }

    [Serializable]
    public sealed class WrongPasswordException : Exception
    {
        private string userName = null;

        public string UserName
        {
            get { return this.userName; }
        }

        private string target = null;

        public string Target
        {
            get { return this.target; }
        }

        /// <summary>
        /// The message is formatted once here: ("admin", "reports") gives "admin has wrong password
        /// when registering for reports", and a null value formats as empty text.
        /// </summary>
        public WrongPasswordException(string userName, string target)
            : base(string.Format("{0} has wrong password when registering for {1}", userName, target))
        {
            this.userName = userName;
            this.target = target;
        }

        /// <summary>
        /// Under code access security, callers must hold serialization formatter permission. Only
        /// the base Exception state is written; the user name and target fields are not added to
        /// info.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            base.GetObjectData(info, context);
        }
    }

    [Serializable]
    public sealed class UserNotFoundException : Exception
    {
        private string userName = null;

        public string UserName
        {
            get { return this.userName; }
        }

        /// <summary>
        /// ("admin") gives the message "admin does not exist".
        /// </summary>
        public UserNotFoundException(string userName)
            : base(string.Format("{0} does not exist", userName))
        {
            this.userName = userName;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected with the parameter name before the base class writes
            // anything.
            if (info == null)
                throw new ArgumentNullException("info");

            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Unlike the two exceptions above, this class is not sealed, so other classes can derive from
    /// it.
    /// </summary>
    [Serializable]
    public class UserNotAdministratorException : Exception
    {
        private string userName = null;

        public string UserName
        {
            get { return this.userName; }
        }

        /// <summary>
        /// ("admin") gives the message "admin should have administrator rights".
        /// </summary>
        public UserNotAdministratorException(string userName)
            : base(string.Format("{0} should have administrator rights", userName))
        {
            this.userName = userName;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            base.GetObjectData(info, context);
        }
    }
}
