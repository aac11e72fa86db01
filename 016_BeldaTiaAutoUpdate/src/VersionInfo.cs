namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// An engine's version file: its version, the oldest version a differential update starts
    /// from and the MD5 (base64) of the engine archive.
    /// </summary>
    public class VersionInfo
    {
        public int Version { get; set; }

        public int Oldestpatch { get; set; }

        public string Md5 { get; set; }
    }

    /// <summary>
    /// An antivirus engine's version file: the version of each package and the oldest C3 version
    /// a differential (C4) update starts from.
    /// </summary>
    public class INCAVVersionInfo
    {
        public long C1Version { get; set; }

        public long C2Version { get; set; }

        public long C3Version { get; set; }

        public long Oldestc4Version { get; set; }

        public string Md5 { get; set; }
    }
}
