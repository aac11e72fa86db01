using System;

namespace LANDETRO.WebMonitor.UI.Common.Attributes
{
    /// <summary>
    /// Marks a class or method whose calls are profiled. It carries no values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ProfileAttribute : Attribute
    {
    }
}
