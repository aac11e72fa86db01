/*
 * Exception that carries only a message and is marked serializable.
 */
using System;

namespace BeldaTia.ConfigManager
{
    [Serializable]
    public class ApplicationsRangeException: Exception
    {
        public ApplicationsRangeException(string message): base(message)
        {
        }
    }
}
