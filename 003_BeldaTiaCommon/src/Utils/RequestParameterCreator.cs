using System;
using System.Text;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// Class for creating string that holds the parameters for a HTTP(S), (S)FTP and GOPHER(S) requests.
    /// The class provides method for adding parameters to the string in a specified format only and method for converting the parameters string to byte array.
    /// </summary>
    public class RequestParameterCreator
    {
        /// <summary>
        /// String that will hold the query string parameters.
        /// </summary>
        private string parameterString = null;

        /// <summary>
        /// Constructor of the RequestParameterCreator class, that initialize the parameterString field.
        /// </summary>
        public RequestParameterCreator()
        {
            parameterString = string.Empty;
        }

        /// <summary>
        /// Counts characters, which equals the byte count of ConvertParamsToByteArray because ASCII
        /// uses one byte per character.
        /// </summary>
        public long GetStringLength()
        {
            return parameterString.Length;
        }

        /// <summary>
        /// Add parameter name and value to the parameter string in a fixed format.
        /// </summary>
        /// <param name="paramName">Parameter name.</param>
        /// <param name="paramValue">Parameter value.</param>
        public void AddParameters(string paramName, string paramValue)
        {
            // '&' goes only between pairs: the first call gives "a=1" and the next gives
            // "a=1&b=2".
            if (parameterString.Length > 0)
            {
                // Names and values are inserted exactly as given. Any '&', '=' or non-ASCII text
                // in them must already be encoded by the caller.
                parameterString += string.Format("&{0}={1}", paramName, paramValue);
            }
            else
            {
                parameterString += string.Format("{0}={1}", paramName, paramValue);
            }
        }

        /// <summary>
        /// Converts the parameter string to byte array and returns it.
        /// </summary>
        /// <returns>Byte array reperesenting the parameter string.</returns>
        public byte[] ConvertParamsToByteArray()
        {
            // ASCII encoding writes non-ASCII characters as '?'.
            return Encoding.ASCII.GetBytes(parameterString);
        }
    }
}
