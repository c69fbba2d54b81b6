using System.Xml;
using LORVETRO.GenericBL;

namespace LORVETRO.IPOBL
{
    public static class Transaction
    {
        /// <summary>
        /// Cancels each bid named by a Cancel element of sCancelIPOXML: "AC" when an admin cancels it, else
        /// "UC". A user who is not an admin cancels only the bids of its own client id and group.
        /// </summary>
        public static void CancelTransaction(bool IsAdmin, string sCancelIPOXML, string sConString, string sUserId, string sGroupId)
        {
            XmlDocument objXmlDocument = new XmlDocument();
            objXmlDocument.LoadXml(sCancelIPOXML);
            foreach (XmlNode objCancel in objXmlDocument.SelectNodes("/CancelIPODetails/Cancel"))
            {
                DBHelper.ExecuteNonQuery(sConString,
                    "UPDATE bids SET sBidStatusCode = @p0 WHERE nApplicationNo = @p1 AND sIPOCode = @p2 AND (@p3 OR (sClientId = @p4 AND sGroupID = @p5))",
                    IsAdmin ? "AC" : "UC", int.Parse(objCancel["nApplicationNo"].InnerText), objCancel["sIPOCode"].InnerText, IsAdmin, sUserId, sGroupId);
            }
        }
    }
}
