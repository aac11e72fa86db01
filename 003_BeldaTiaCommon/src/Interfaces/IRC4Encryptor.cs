/*
 * Contract for encrypting and decrypting byte arrays with a caller-given key.
 */
namespace BeldaTia.Common.Interfaces
{
	public interface IRC4Encryptor
	{
		byte[] Encrypt(byte[] key, byte[] data);
		byte[] Decrypt(byte[] key, byte[] data);
	}
}
