// Stands in for the maker's licence server. It has granted no activation to anyone, so it refuses
// every key it is sent and confirms no activation record.
namespace PrinoVex.Gadgets
{
    internal static class LicenceServer
    {
        /// <summary>
        /// Returns the server's answer to an activation request: always a refusal.
        /// </summary>
        internal static string Activate(string p_strProduct, string p_strKey)
        {
            return "The licence server refused the key \"" + p_strKey + "\" for " + p_strProduct
                + ": it is not a key the server issued.\n\nThe program keeps running as the demo version.";
        }

        /// <summary>
        /// True when the record holds a grant this server signed. It has signed none.
        /// </summary>
        internal static bool Confirms(string p_strRecord)
        {
            return false;
        }
    }
}
