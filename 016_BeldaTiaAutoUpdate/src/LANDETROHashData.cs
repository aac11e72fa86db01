/*
 * Builds a small XML document holding the given version, passes its bytes with a fixed key to
 * RC4Encryptor.Encrypt, and returns the result as Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using BeldaTia.Common.Utils;

namespace BeldaTia.AutoUpdate
{
	public class LANDETROHashData
	{
		private const string dataStructure = @"<Data><BeldaTiaVer>{0}</BeldaTiaVer></Data>";

		public static string GetHashData(string beldatiaVersion)
		{
			string dataXML = string.Format(dataStructure, beldatiaVersion);

			RC4Encryptor encr = new RC4Encryptor();
			// Key and XML are both turned into bytes with Encoding.Default, so non-ASCII version
			// text depends on the machine's code page.
			var encrData = encr.Encrypt(Encoding.Default.GetBytes("RC4_KEY_PLACEHOLDER"), Encoding.Default.GetBytes(dataXML));
			string base64Data = Convert.ToBase64String(encrData);
			return base64Data;
		}
	}
}
