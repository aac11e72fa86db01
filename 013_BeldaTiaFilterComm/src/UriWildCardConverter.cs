/*
 * Swaps the wildcard token in a URL pattern for a placeholder and back, with plain string
 * replacement. A round trip gives the input back only if the placeholder did not already occur in
 * it.
 */
using System;

namespace BeldaTia.FilterComm
{
    class UriWildCardConverter
    {
        private string wildCardPlaceHolder;
        public UriWildCardConverter(string wildCardPlaceHolder)
        {
            this.wildCardPlaceHolder = wildCardPlaceHolder;
        }
        public string ReplaceWildCards(string codedUri)
        {
            return codedUri.Replace(Constants.StringConversionWildCard, wildCardPlaceHolder);
        }
        public string ReplaceWildCardsPlaceHolder(string decodedUri)
        {
            return decodedUri.Replace(wildCardPlaceHolder, Constants.StringConversionWildCard);
        }
    }
}
