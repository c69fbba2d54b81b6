using System;
using System.Configuration;

namespace LORVETRO.IPOBL
{
    public static class IPOConfigManager
    {
        /// <summary>
        /// How many revisions a bid that has gone to the exchange may have before it can no longer be modified.
        /// </summary>
        public static int IPO_NO_OF_REVISIONS_ALLOWED
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["IPO_NO_OF_REVISIONS_ALLOWED"]); }
        }

        /// <summary>
        /// "ON" allows bids that the exchange has not confirmed yet to be modified and cancelled.
        /// </summary>
        public static string IPO_ALLOW_MODIFY_IN_EI
        {
            get { return ConfigurationManager.AppSettings["IPO_ALLOW_MODIFY_IN_EI"]; }
        }
    }

    public enum ApplicationType
    {
        Manual,
        Cutoff,
        PartialPay
    }
}
