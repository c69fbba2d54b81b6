using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace LORVETRO.GenericBL
{
    public static class ErrorLog
    {
        private static readonly object objLock = new object();

        /// <summary>
        /// Appends one entry to the file named by ERROR_LOG_PATH: the time, the page, the method and the
        /// message, then the stack trace when sStackTraceStatus is "ON".
        /// </summary>
        public static void WriteLog(string sPageName, string sMethodName, string sStackTraceStatus, Exception ex)
        {
            string sPath = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ERROR_LOG_PATH"]);
            string sEntry = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + " | " + sPageName + " | " + sMethodName + " | " + ex.Message + Environment.NewLine;
            if (sStackTraceStatus == "ON")
                sEntry += ex.StackTrace + Environment.NewLine;

            lock (objLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                File.AppendAllText(sPath, sEntry);
            }
        }
    }
}
