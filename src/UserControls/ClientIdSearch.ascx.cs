using System.Data;
using System.Web.UI;

using LORVETRO;
using LORVETRO.GenericBL;

/// <summary>
/// Lets an admin pick one client: a group list and a client id box.
/// </summary>
public partial class UserControls_ClientIdSearch : UserControl
{
    public string ClientId
    {
        get { return txtClientId.Text; }
    }

    public string GroupId
    {
        get { return ddlGroupId.SelectedValue; }
    }

    public bool Enabled
    {
        set
        {
            ddlGroupId.Enabled = value;
            txtClientId.Enabled = value;
        }
    }

    public void BindGroupId()
    {
        ddlGroupId.DataSource = DBHelper.Fill(new DataSet(), SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString,
            "SELECT sGroupID, sGroupName FROM group_master ORDER BY sGroupID").Tables[0];
        ddlGroupId.DataTextField = "sGroupName";
        ddlGroupId.DataValueField = "sGroupID";
        ddlGroupId.DataBind();
    }

    /// <summary>
    /// True when the client exists. Its group is then selected: sGroupId where the client is in that
    /// group, else the client's first group.
    /// </summary>
    public bool ValidateClientId(string sClientId, string sGroupId)
    {
        DataTable dtClient = DBHelper.Fill(new DataSet(), SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString,
            "SELECT sGroupID FROM client_master WHERE sClientId = @p0 ORDER BY sGroupID = @p1 DESC, sGroupID LIMIT 1", sClientId, sGroupId).Tables[0];
        if (dtClient.Rows.Count == 0)
            return false;

        ddlGroupId.SelectedValue = dtClient.Rows[0]["sGroupID"].ToString();
        return true;
    }
}
