using System.Configuration;

namespace LORVETRO.GenericBL
{
    public static class GenericConfigManager
    {
        /// <summary>
        /// True when the signed-in user is an admin.
        /// </summary>
        public static bool IsAdminUser
        {
            get { return SessionManager.GetLoggedinUser.IsAdmin; }
        }

        /// <summary>
        /// "ON" writes the stack trace of each logged exception.
        /// </summary>
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }
}
