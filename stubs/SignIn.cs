// Stand-in for the sign-in service of the larger program, which is not part of this code.
// /SignIn.ashx?UserId=ADMIN looks the user up in the users table, stores it in the session through
// SessionManager and opens the trade history page. An unknown user id is refused and nothing is stored.
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using LORVETRO;
using LORVETRO.GenericBL;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string sConString = ConfigurationManager.ConnectionStrings["IPOWEB"].ConnectionString;
        DataTable dtUser = DBHelper.Fill(new DataSet(), sConString, "SELECT sUserId, sGroupID, bIsAdmin FROM users WHERE sUserId = @p0",
            context.Request.QueryString["UserId"] ?? string.Empty).Tables[0];
        if (dtUser.Rows.Count == 0)
        {
            context.Response.StatusCode = 403;
            context.Response.Write("Unknown user id");
            return;
        }

        LoggedinUser objUser = new LoggedinUser();
        objUser.UserId = dtUser.Rows[0]["sUserId"].ToString();
        objUser.GroupId = dtUser.Rows[0]["sGroupID"].ToString();
        objUser.IsAdmin = Convert.ToBoolean(dtUser.Rows[0]["bIsAdmin"]);
        objUser.UserInfo = new UserInfo();
        objUser.UserInfo.IPOWEBConString = sConString;
        SessionManager.SetLoggedinUser(objUser);
        context.Response.Redirect("IPO/frmTradeHistory.aspx", false);
    }
}
