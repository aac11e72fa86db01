using System;
using System.Text; // Encoding

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Reversible text encoding: each byte of the UTF-16 form of the input becomes two printable
    /// ASCII characters.
    /// </summary>
    public class BasicEncryptionHelper
    {
        /// <summary>
        /// Encrypts the data and returns the encrypted string.
        /// </summary>
        public static string Encrypt(string Data)
        {
            try
            {
                string sTemp = "";
                int intLoop = 0;
                int intKeyPosition = 0;
                int intCount = 0;
                // Get Bytes from Data string
                Encoding oUnicodeEncode = Encoding.Unicode;
                // Encoding.Unicode is UTF-16LE, two bytes per character, so each input character
                // yields four output characters. For example, "ab" gives 4 bytes and 8 characters.
                byte[] arrByteData = oUnicodeEncode.GetBytes(Data);

                while (intLoop < arrByteData.Length)
                {
                    char chrChar;
                    // When the first key character is char.MinValue, bytes are passed through
                    // without the key. Decrypt uses the same test.
                    if (encryptionKey[0] != char.MinValue)
                    {// Do Encryption
                        // The key repeats cyclically over the bytes. Decrypt must step through it
                        // in the same order.
                        chrChar = (char)(arrByteData[intLoop++] + encryptionKey[intKeyPosition++]);
                        if (intKeyPosition == encryptionKey.Length)
                            intKeyPosition = 0;
                    }
                    else//No Encryption
                        chrChar = (char)arrByteData[intLoop++];
                    //Fix invalid values
                    while (chrChar > 255)
                        chrChar = (char)(chrChar - 256);
                    //Calculate
                    int intFirst = chrChar / 90;
                    // Splits the value 0..255 into a high part 0..2 and a low part 0..89. For
                    // example, 200 gives 2 and 20.
                    int intSecond = chrChar % 90;

                    //****Apply routines
                    Random oRand = new Random();
                    //Generate random number, AND it with 252 to clear last 2 bits. OR it with intFirst (0,1,2)
                    //intFirst can NOT be 3, thus we NEED the last 2 bits to be cleared.
                    byte arrRandomHigh = (byte)oRand.Next(89);
                    // The random value is at most 88, so the first output character is at most 91
                    // + 33 = 124 and the second at most 89 + 33 = 122. All output stays within
                    // 33..124, which Decrypt's ASCII read preserves.
                    arrRandomHigh &= 252;
                    arrRandomHigh |= (byte)intFirst;

                    if (intFirst == 2)
                    {//If intFirst IS 2, then randomly add 1
                        // A high part of 2 may show up as 3 in the low bits. Decrypt maps 3 back
                        // to 2.
                        arrRandomHigh |= (byte)(oRand.Next() % 2);
                    }
                    //Add 33 to make character between 33 and 255 (printable ascii protocols
                    sTemp = sTemp + (char)(arrRandomHigh + 33);
                    sTemp = sTemp + (char)(intSecond + 33);

                    intCount++;
                }
                return sTemp;
            }
            catch (Exception)
            {
                // Any failure, including null input, returns null instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Decrypts the data and returns the decrypted string.
        /// </summary>
        public static string Decrypt(string Data)
        {
            try
            {
                byte[] arrBytesIn = Encoding.ASCII.GetBytes(Data);
                // Each pair of input characters restores one byte.
                byte[] arrBytesOut = new byte[arrBytesIn.Length / 2];
                //Declare counters
                int intKeyPosition = 0;
                int intLoop = 0;
                while (intLoop < arrBytesIn.Length)
                {
                    int intFirst = (arrBytesIn[intLoop++] - 33) & 3;
                    if (arrBytesIn[intLoop] > 0)
                    {
                        int intSecond = arrBytesIn[intLoop++] - 33;
                        if (intFirst == 3)
                            intFirst = 2;
                        byte chrChar = (byte)((intFirst * 90) + intSecond);

                        if (encryptionKey[0] != 0)
                        {
                            chrChar -= (byte)encryptionKey[intKeyPosition];
                            // After a pair has been consumed, intLoop is even. For example, the
                            // pair at 0,1 leaves intLoop at 2 and writes index 0.
                            arrBytesOut[intLoop / 2 - 1] = chrChar;
                            intKeyPosition++;
                            if (intKeyPosition == encryptionKey.Length)
                                intKeyPosition = 0;
                        }
                    }
                }
                char[] arrChar = new char[Encoding.Unicode.GetCharCount(arrBytesOut, 0, arrBytesOut.Length)];
                Encoding.Unicode.GetChars(arrBytesOut, 0, arrBytesOut.Length, arrChar, 0);
                return new string(arrChar);
            }
            catch (Exception)
            {
                // Any failure, including input of odd length that runs past the array, returns
                // null.
                return null;
            }
        }

        private const string encryptionKey = @"ENCRYPTION_KEY_PLACEHOLDER";
    }
}
