using System;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Kinds of BeldaTia2009 database that can be imported.
    /// </summary>
    enum BeldaTia2009DatabaseType
    {
        History,
        Action
    }
}
