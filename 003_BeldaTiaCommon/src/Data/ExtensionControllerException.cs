/*
 * Serializable exception that records which engine failed and prefixes its message with that
 * engine's enum member name.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ServiceModel;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Data
{
    [Serializable]
    public class ExtensionControllerException : Exception
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only through FaultyEngine.
        /// </summary>
        private EngineType faultyEngine;
        public EngineType FaultyEngine
        {
            get { return faultyEngine; }
        }

        /// <summary>
        /// Example: an engine member named X and the message "boom" give "Faulty extension: X,
        /// error message: boom"; a value with no enum member yields an empty name.
        /// </summary>
        public ExtensionControllerException( EngineType faultyEngine, string message )
            : base( String.Format( "Faulty extension: {0}, error message: {1}", (Enum.GetName(typeof(EngineType), faultyEngine)), message ) )
        {
            this.faultyEngine = faultyEngine;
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
