/*
 * Serializable exception that pairs a message with an integer error code; ShieldExceptionFault
 * carries the same two values as a data contract.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Data
{
    [Serializable]
    public class ShieldException : Exception
    {
        /// <summary>
        /// Set only by the constructor; the private setter keeps it fixed afterwards.
        /// </summary>
        public int ErrorCode { get; private set; }
        public ShieldException( string message, int errorCode )
            : base( message )
        {
            ErrorCode = errorCode;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);
        }
    }
}
