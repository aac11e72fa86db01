/*
 * Pairs a filter extension's folder with the names of its files.
 */
using System.Collections.Generic;

namespace BeldaTia.ExtensionsController
{
    public struct FilterExtensionInformation
    {
        public string ExtensionPath { get; set; }
        public IEnumerable<string>ExtensionFiles { get; set; }   
    }
}
