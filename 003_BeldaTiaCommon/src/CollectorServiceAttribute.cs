/*
 * Marks a class, at most once, with a flag that MEF exposes as export metadata named after the
 * property.
 */
using System;
using System.ComponentModel.Composition;

namespace BeldaTia.Common
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CollectorServiceAttribute : Attribute
    {
        /// <summary>
        /// Stays false unless set by name where the attribute is applied.
        /// </summary>
        public bool CollectorService { get; set; }

        public CollectorServiceAttribute() { }
    }
}
