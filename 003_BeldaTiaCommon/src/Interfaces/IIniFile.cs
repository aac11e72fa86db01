/*
 * Reads and writes string values by key, with an optional section that defaults to null.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IIniFile
    {
        string Read(string key, string section = null);

        void Write(string key, string value, string section = null);
    }
}
