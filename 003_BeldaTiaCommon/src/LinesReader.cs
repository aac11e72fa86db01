/*
 * Declares a contract that returns the lines of the file at a given path.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common
{
    public interface LinesReader
    {
        IEnumerable<string> ReadLines(string filePath);
    }
}
