using System.Net;
using System.Text.RegularExpressions;

namespace HLUtilities
{
    //
    // Holds utilities functions for TCP communications
    //
    public static class UtilitiesTCP
    {
        //
        // Resolve IP address from URL text
        //
        public static IPAddress GetAddressFromURL(string sURL)
        {
            // Returns the first address that passes IsValidIP, or null; DNS failures come out as
            // exceptions.
            IPAddress address = null;
            IPAddress[] addressList = Dns.GetHostEntry(sURL).AddressList;
            foreach (IPAddress addrTest in addressList)
            {
                if (IsValidIP(addrTest.ToString()))
                {
                    address = addrTest;
                    break;
                }
            }
            return address;
        }

        /// <summary>
        /// Checks the supplied text for valid IPV4 address using regular expression
        /// </summary>
        /// <param name="sAddress">Text to evaluate</param>
        /// <returns>True if IPV4 address pattern is detected</returns>
        public static bool IsValidIP(string sAddress)
        {
            bool isMatch = false;
            if (sAddress != null && sAddress.Length > 0)
            {
                // The first octet must be 1–255, so "0.x.x.x" is rejected; other octets accept
                // 0–255 without leading zeros.
                string ipPattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                Regex regExp = new Regex(ipPattern);
                isMatch = regExp.IsMatch(sAddress, 0);
            }
            return isMatch;
        }
    }
}
