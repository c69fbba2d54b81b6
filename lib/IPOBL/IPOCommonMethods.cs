/*
 * Reads the lookup lists for the IPO pages and converts a date box's text into the form the report
 * queries take. The three list getters pass fixed SQL to GetResponse, which fills a new DataSet
 * through DBHelper. On any exception it logs the calling method's name and returns the response
 * with ResponseStatus false and ResponseDataset null, so callers must check the status before
 * reading the data.
 */
using System;
using System.Data;
using System.Globalization;
using LORVETRO.GenericBL;

namespace LORVETRO.IPOBL
{
    public static class IPOCommonMethods
    {
        public static GenericResponse GetIPOCodes(string sConString)
        {
            return GetResponse("GetIPOCodes", sConString, "SELECT sIPOCode FROM ipo_master ORDER BY sIPOCode");
        }

        public static GenericResponse GetExchanges(string sConString)
        {
            return GetResponse("GetExchanges", sConString, "SELECT nExchangeID, sExchangeName FROM exchange_master ORDER BY nExchangeID");
        }

        public static GenericResponse GetOrderStatus(string sConString)
        {
            return GetResponse("GetOrderStatus", sConString, "SELECT sBidStatusCode, sBidStatus FROM bid_status ORDER BY sBidStatusCode");
        }

        /// <summary>
        /// Turns a date box's text such as "05/12/2026" into "05-Dec-2026".
        /// </summary>
        public static string ConvertToNormalDate(string sDate)
        {
            // ParseExact throws on text that is not dd/MM/yyyy or names a day that does not exist,
            // such as 31/02/2026. The invariant culture keeps the month abbreviation in English.
            return DateTime.ParseExact(sDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
        }

        private static GenericResponse GetResponse(string sMethodName, string sConString, string sSQL)
        {
            GenericResponse objGenResponse = new GenericResponse();
            try
            {
                objGenResponse.ResponseDataset = DBHelper.Fill(new DataSet(), sConString, sSQL);
                objGenResponse.ResponseStatus = true;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("IPOCommonMethods", sMethodName, GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return objGenResponse;
        }
    }
}
