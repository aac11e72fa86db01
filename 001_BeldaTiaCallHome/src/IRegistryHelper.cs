/*
 * Abstracts reading one named registry value under a subkey as text.
 */
namespace BeldaTia.CallHome
{
    public interface IRegistryHelper
    {
        string GetValue(string subKey, string keyName);
    }
}
