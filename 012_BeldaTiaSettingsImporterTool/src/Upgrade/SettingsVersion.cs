namespace BeldaTia.Upgrade.Common
{
    /// <summary>
    /// The settings formats, oldest first: each upgrade step goes to the next value. Last is the
    /// current format, the one the tool saves.
    /// </summary>
    public enum SettingsVersion
    {
        NotAvailable,
        V2013SR1,
        V2015,
        V2015SR2,
        V2015SR3,
        V2016,
        V2016SR1,
        V11,
        Last = V11
    }
}
