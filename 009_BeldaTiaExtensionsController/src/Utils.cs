/*
 * Extension method that returns the declared name of any enum value.
 */
using System;

namespace BeldaTia.ExtensionsController
{
    internal static class Utils
    {
        public static string GetEnumName(this Enum typeValue)
        {
            return Enum.GetName(typeValue.GetType(), typeValue);
        }
    }
}
