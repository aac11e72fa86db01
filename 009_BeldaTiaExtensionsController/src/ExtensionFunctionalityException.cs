/*
 * Serializable exception that carries only a message, passed straight to the base Exception.
 */
using System;

namespace BeldaTia.ExtensionsController
{
    [Serializable]
    class ExtensionFunctionalityException : Exception
    {
        public ExtensionFunctionalityException(string message)
            : base(message)
        { }
    }
}
