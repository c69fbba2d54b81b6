/*
 * Builds the trade history report from two queries that share one DataSet. GetTradeHistory first
 * selects the filtered bids with their exchange name, client name, IPO end date and revision
 * count. It then gathers those bids' transaction numbers and appends their revisions as table 1,
 * so the second query depends on the rows of the first. Any failure, including a date that cannot
 * be parsed, is logged, and the response keeps ResponseStatus false.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using LORVETRO.GenericBL;

namespace LORVETRO.IPOBL
{
    public class Reports
    {
        private readonly string sConString;

        public Reports(string sConString)
        {
            this.sConString = sConString;
        }

        /// <summary>
        /// Table 0 holds the matching bids, newest first, and table 1 their revisions. "-1" in the IPO code,
        /// exchange or status means no filter on it. The dates are "dd-MMM-yyyy" and both are included.
        /// </summary>
        public GenericResponse GetTradeHistory(string sIPOCode, string sExchangeID, string sStatus, bool IsClientWise, bool IsManual, string sClientId, string sGroupID, string sFromDate, string sToDate)
        {
            GenericResponse objGenResponse = new GenericResponse();
            try
            {
                // The boolean parameters switch whole conditions off. With IsClientWise false the
                // client test is skipped, and with IsManual false any application type passes.
                // nExchangeID is compared as text because the exchange arrives as a string such as
                // "2" or "-1".
                DataSet dsTradeHistory = DBHelper.Fill(new DataSet(), sConString,
                    "SELECT b.*, e.sExchangeName, c.sClientName, i.dtIPOEndDate, " +
                    "(SELECT count(*) FROM bid_revisions r WHERE r.nTransactionNo = b.nTransactionNo) AS nRevisions " +
                    "FROM bids b JOIN ipo_master i USING (sIPOCode) JOIN exchange_master e USING (nExchangeID) JOIN client_master c USING (sClientId, sGroupID) " +
                    "WHERE (@p0 = '-1' OR b.sIPOCode = @p0) AND (@p1 = '-1' OR b.nExchangeID::text = @p1) AND (@p2 = '-1' OR b.sBidStatusCode = @p2) " +
                    "AND (NOT @p3 OR (b.sClientId = @p4 AND b.sGroupID = @p5)) AND (NOT @p6 OR b.nApplicationType = @p7) " +
                    "AND b.dtBidDate::date BETWEEN @p8 AND @p9 ORDER BY b.dtBidDate DESC, b.nTransactionNo DESC",
                    sIPOCode, sExchangeID, sStatus, IsClientWise, sClientId, sGroupID, IsManual, (int)ApplicationType.Manual,
                    DateTime.ParseExact(sFromDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture), DateTime.ParseExact(sToDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture));

                // When the first table has no rows, the array is empty, ANY(@p0) matches nothing,
                // and table 1 is still added with no rows, so callers can always read two tables
                // after a success.
                int[] nTransactionNos = dsTradeHistory.Tables[0].Rows.Cast<DataRow>().Select(dr => Convert.ToInt32(dr["nTransactionNo"])).ToArray();
                DBHelper.Fill(dsTradeHistory, sConString,
                    "SELECT r.*, b.nApplicationNo, b.sIPOCode, e.sExchangeName, b.sClientId, b.sGroupID " +
                    "FROM bid_revisions r JOIN bids b USING (nTransactionNo) JOIN exchange_master e USING (nExchangeID) " +
                    "WHERE r.nTransactionNo = ANY(@p0)", nTransactionNos);

                objGenResponse.ResponseDataset = dsTradeHistory;
                objGenResponse.ResponseStatus = true;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("Reports", "GetTradeHistory", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return objGenResponse;
        }
    }
}
