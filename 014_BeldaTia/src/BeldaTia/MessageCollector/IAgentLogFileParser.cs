/*
 * Contract for parsing a named log file into a list of RequestMessage records.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.ComponentModel.Composition;

namespace BeldaTia.MessageCollector
{
    public interface IAgentLogFileParser
    {
        List<RequestMessage> Parse(string fileName);
    }   
}
