/*
 * Serializable exception carrying only a message, passed unchanged to the base Exception
 * constructor.
 */
using System;
using System.ServiceModel;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Data
{
    [Serializable]
    public class RemoteRulesConversionException : Exception
    {
        public RemoteRulesConversionException( string message )
            : base( message )
        {
        }
    }
}
