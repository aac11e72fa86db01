namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Which file of an engine's update is asked for: Default the full update, Revision the
    /// version information; C1 to C4 the antivirus packages (C1 engine and all definitions,
    /// C2 definitions, C3 engine and the latest definitions, C4 a differential update).
    /// </summary>
    public enum PatchType
    {
        Default,
        Revision,
        C1,
        C2,
        C3,
        C4
    }

    public enum DifferentialUpdateMethod
    {
        xdelta,
        mspatch,
        vendor
    }
}
