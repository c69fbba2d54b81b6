using System.Web;

namespace LORVETRO
{
    public class UserInfo
    {
        public string IPOWEBConString { get; set; }
    }

    /// <summary>
    /// The signed-in user as the sign-in service stores it.
    /// </summary>
    public class LoggedinUser
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public bool IsAdmin { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// Keeps the signed-in user in the session. GetLoggedinUser is null until the user has signed in.
    /// </summary>
    public static class SessionManager
    {
        private const string LOGGEDIN_USER = "LoggedinUser";

        public static LoggedinUser GetLoggedinUser
        {
            get { return (LoggedinUser)HttpContext.Current.Session[LOGGEDIN_USER]; }
        }

        public static void SetLoggedinUser(LoggedinUser objUser)
        {
            HttpContext.Current.Session[LOGGEDIN_USER] = objUser;
        }
    }
}
