/*
 * Contract for reading one named string value under a registry subkey.
 */
namespace BeldaTia.Common.Interfaces
{
	public interface IRegistryHelper
	{
		string GetValue(string subKey, string keyName);
	}
}
