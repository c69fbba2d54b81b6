/*
 * Shows a filterable history of IPO bids in a grid and lets the user open, modify or cancel them.
 * Page_Load fills the IPO code, exchange and status drop-downs and then calls BindTradeHistory.
 * BindTradeHistory fetches two tables in one response: the bids go to grdTradeHistory, and the
 * revision rows are kept in dtTradeHistoryDetails. grdTradeHistory_RowDataBound then reads that
 * field to fill each row's nested grdDetails. It also formats the amounts and status text, and
 * decides whether Modify and the cancel checkbox stay enabled. RowCreated stores each row index on
 * the row's links, and RowCommand reads it back to redirect or to expand a row. Checked rows
 * become XML for Transaction.CancelTransaction.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LORVETRO;
using LORVETRO.IPOBL;
using LORVETRO.GenericBL;

public partial class IPO_frmTradeHistory : BasePage
{
    /// <summary>
    /// Holds the revision rows (table 1 of the trade history response) for the current bind only.
    /// It must be assigned before grdTradeHistory.DataBind runs, because RowDataBound reads it for
    /// each row; on a postback that does not rebind it stays null.
    /// </summary>
    private DataTable dtTradeHistoryDetails;

    /// <summary>
    /// On the first request the filters are bound before BindTradeHistory so the grid query reads
    /// their default "ALL" (-1) selections.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!(this.Page.IsPostBack))
            {
                BindIPOCodes();
                BindExchange();
                BindStatus();
                // For admins the group list is loaded and the client search starts disabled.
                // ClientSelectionChanged then re-enables it if the radio list already has "1"
                // selected.
                if (GenericConfigManager.IsAdminUser)
                {
                    this.ClientIdSearchUC.BindGroupId();
                    EnableClientId(false);
                    ClientSelectionChanged();
                }
                txtFromDate.TodayDate = "Y";
                txtToDate.TodayDate = "Y";
                BindTradeHistory();
            }

            // ListItem attributes are not kept in view state, so the client-side click handlers
            // are added again on every request, postbacks included.
            rblClient.Items[0].Attributes.Add("OnClick", "javascript:ClientSelectionChanged('0');");
            rblClient.Items[1].Attributes.Add("OnClick", "javascript:ClientSelectionChanged('1');");

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }


    /// <summary>
    /// Binds sIPOCode as both text and value, then puts an "ALL" item with value -1 at index 0. The
    /// drop-down stays empty if the response fails or has no dataset.
    /// </summary>
    public void BindIPOCodes()
    {
        try
        {
            GenericResponse objGenResponse = new GenericResponse();

            DataTable dtIPOCodeRecords = null;
            // Table 0 of the response is assumed to hold the rows; only the status flag and a
            // non-null dataset are checked.
            objGenResponse = IPOCommonMethods.GetIPOCodes(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            if (objGenResponse.ResponseDataset != null && objGenResponse.ResponseStatus)
            {
                dtIPOCodeRecords = objGenResponse.ResponseDataset.Tables[0];

                this.ddlIPOCode.DataSource = dtIPOCodeRecords;
                this.ddlIPOCode.DataTextField = "sIPOCode";
                this.ddlIPOCode.DataValueField = "sIPOCode";
                this.ddlIPOCode.DataBind();

                ListItem select = new ListItem();
                select.Value = "-1";
                select.Text = "ALL";
                this.ddlIPOCode.Items.Insert(0, select);
            }
            this.ddlIPOCode.Focus();

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "BindIPOCodes", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Same pattern as BindIPOCodes, but the text is sExchangeName and the value is nExchangeID, so
    /// the selected value passed to the query is an ID or -1.
    /// </summary>
    private void BindExchange()
    {
        try
        {
            GenericResponse objGenResponse = new GenericResponse();

            DataTable dtExchangeRecords = null;
            objGenResponse = IPOCommonMethods.GetExchanges(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            if (objGenResponse.ResponseDataset != null && objGenResponse.ResponseStatus)
            {
                dtExchangeRecords = objGenResponse.ResponseDataset.Tables[0];

                this.ddlExch.DataSource = dtExchangeRecords;
                this.ddlExch.DataTextField = "sExchangeName";
                this.ddlExch.DataValueField = "nExchangeID";
                this.ddlExch.DataBind();

                ListItem select = new ListItem();
                select.Value = "-1";
                select.Text = "ALL";
                this.ddlExch.Items.Insert(0, select);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "BindExchange", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Adds "ALL" (-1) first and then only the statuses whose code is P, M, CF, C or REJ, in the
    /// order they come from the table. Any other code in the table, such as RR or UC, is not
    /// offered as a filter.
    /// </summary>
    private void BindStatus()
    {
        try
        {
            GenericResponse objGenResponse = new GenericResponse();

            DataTable dtStatusRecords = null;
            objGenResponse = IPOCommonMethods.GetOrderStatus(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            if (objGenResponse.ResponseDataset != null && objGenResponse.ResponseStatus)
            {
                dtStatusRecords = objGenResponse.ResponseDataset.Tables[0];

                ListItem select = new ListItem();
                select.Value = "-1";
                select.Text = "ALL";
                this.ddlStatus.Items.Insert(0, select);

                foreach (DataRow dr in dtStatusRecords.Rows)
                {
                    switch (dr["sBidStatusCode"].ToString())
                    {
                        case "P":
                        case "M":
                        case "CF":
                        case "C":
                        case "REJ":
                            select = new ListItem();
                            select.Value = dr["sBidStatusCode"].ToString();
                            select.Text = dr["sBidStatus"].ToString();
                            this.ddlStatus.Items.Add(select);
                            break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "BindStatus", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    private void EnableClientId(bool bValue)
    {
        this.ClientIdSearchUC.Enabled = bValue;
    }
    protected void rblClient_SelectionChanged(object sender, EventArgs e)
    {
            ClientSelectionChanged();
    }
    /// <summary>
    /// Value "0" disables the client search control and any other selection enables it.
    /// BindTradeHistory reads the same value to decide between all clients and a single client.
    /// </summary>
    private void ClientSelectionChanged()
    {
        if (rblClient.SelectedValue == "0")
        {
            EnableClientId(false);
        }
        else
        {
            EnableClientId(true);
        }
    }   
    /// <summary>
    /// Runs once per bound row, after RowCreated, and relies on fixed cell positions. Cell 3 holds
    /// the application number, 5 the IPO code, 8 to 10 the amounts and 13 the status code. Cell 17
    /// holds the revision count, 18 the application type, 26 the transaction number, and 28 and 29
    /// hold Y/N flags.
    /// </summary>
    protected void grdTradeHistory_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // These cells are hidden with CSS rather than removed, so their text is still on the
            // row for the code below and for CreateCancelIPOXML. Header and footer rows are hidden
            // as well, which keeps the columns aligned.
            if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                e.Row.Cells[3].Style.Add("display", "none");
                e.Row.Cells[26].Style.Add("display", "none");
                e.Row.Cells[27].Style.Add("display", "none");
                e.Row.Cells[28].Style.Add("display", "none");
                e.Row.Cells[29].Style.Add("display", "none");
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                double celValue;
                
                DataRowView drParent = (DataRowView)e.Row.DataItem;

                Image imgToggle = (Image)e.Row.Cells[0].FindControl("imgToggle");
                imgToggle.ImageUrl = IMAGESFolder + "bdown.gif";
                imgToggle.ToolTip = "Click here to view Details";

                LinkButton lnkView = (LinkButton)e.Row.Cells[4].FindControl("lnkView");
                // The link shows the hidden application number from cell 3. The View command
                // itself takes its keys from DataKeys, not from this text.
                lnkView.Text = e.Row.Cells[3].Text;
                lnkView.Enabled = true;

                CheckBox chkCancel = (CheckBox)e.Row.Cells[1].FindControl("chkCancel");
                LinkButton lnkModify = (LinkButton)e.Row.Cells[2].FindControl("lnkModify");

                // Amounts arrive as whole hundredths and are shown with two decimals: "12550"
                // becomes 125.50 and is shown as "125.50". An empty cell is left as it is.
                if (e.Row.Cells[8].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[8].Text) / 100;
                    e.Row.Cells[8].Text = celValue.ToString("0.00");
                }
                if (e.Row.Cells[9].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[9].Text) / 100;
                    e.Row.Cells[9].Text = celValue.ToString("0.00");
                }
                if (e.Row.Cells[10].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[10].Text) / 100;
                    e.Row.Cells[10].Text = celValue.ToString("0.00");
                }

                // This has to be worked out before cell 13 is replaced with display text, because
                // the checks below compare the raw code. It marks the four cancelled statuses (C,
                // UC, AC, EC) and a cancellation request (CR).
                Boolean blnIsAdminCancel = false;
                if (e.Row.Cells[13].Text.ToString().Trim() == "C" || e.Row.Cells[13].Text.ToString().Trim() == "UC" || e.Row.Cells[13].Text.ToString().Trim() == "AC" || e.Row.Cells[13].Text.ToString().Trim() == "EC" || e.Row.Cells[13].Text.ToString().Trim() == "CR")
                {
                    blnIsAdminCancel = true;
                }

                
                // Each check reads the current cell text, so once a code has been replaced by its
                // label, later checks no longer match. C, CR, UC, AC and EC also disable both
                // Modify and Cancel, while CREJ disables only Modify.
                if (e.Row.Cells[13].Text.ToString().Trim() == "P")
                    e.Row.Cells[13].Text = "Pending";
                if (e.Row.Cells[13].Text.ToString().Trim() == "M")
                    e.Row.Cells[13].Text = "Modified";
                if (e.Row.Cells[13].Text.ToString().Trim() == "CF")
                    e.Row.Cells[13].Text = "Confirmed";
                if (e.Row.Cells[13].Text.ToString().Trim() == "C")
                {
                    e.Row.Cells[13].Text = "Cancelled";
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }
                if (e.Row.Cells[13].Text.ToString().Trim() == "REJ")
                    e.Row.Cells[13].Text = "Rejected";
                if (e.Row.Cells[13].Text.ToString().Trim() == "RR")
                    e.Row.Cells[13].Text = "Revision Request";
                if (e.Row.Cells[13].Text.ToString().Trim() == "CR")
                {
                    e.Row.Cells[13].Text = "Cancellation Request";
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }
                if (e.Row.Cells[13].Text.ToString().Trim() == "UC")
                {
                    e.Row.Cells[13].Text = "User Cancelled";
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }
                if (e.Row.Cells[13].Text.ToString().Trim() == "AC")
                {
                    e.Row.Cells[13].Text = "Admin Cancelled";
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }
                if (e.Row.Cells[13].Text.ToString().Trim() == "EC")
                {
                    e.Row.Cells[13].Text = "Exchange Cancelled";
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }
                if (e.Row.Cells[13].Text.ToString().Trim() == "RREJ")
                    e.Row.Cells[13].Text = "Revision Rejected";
                if (e.Row.Cells[13].Text.ToString().Trim() == "CREJ")
                {
                    e.Row.Cells[13].Text = "Cancellation Rejected";
                    lnkModify.Enabled = false;
                }
                // When flag cell 28 is "Y", Modify is disabled once the revision count reaches the
                // configured limit. For example, with a limit of 3, a count of 3 disables it and a
                // count of 2 leaves it on. A non-numeric cell 17 throws and ends this row's
                // handling in the catch.
                if (e.Row.Cells[28].Text.ToString().Trim() == "Y" && Convert.ToInt32(e.Row.Cells[17].Text.ToString().Trim()) >= IPOConfigManager.IPO_NO_OF_REVISIONS_ALLOWED)
                {
                    lnkModify.Enabled = false;
                }
                // The revision count is blanked for cancelled or cancellation-requested rows,
                // after it has already been used in the limit check above.
                if (blnIsAdminCancel)
                    e.Row.Cells[17].Text = string.Empty;
                
                // The cell holds the numeric value of ApplicationType and is compared against each
                // value's integer string. Unmatched values are shown unchanged.
                if (e.Row.Cells[18].Text == Convert.ToInt32(ApplicationType.Manual).ToString())
                    e.Row.Cells[18].Text = "Manual";

                if (e.Row.Cells[18].Text == Convert.ToInt32(ApplicationType.Cutoff).ToString())
                    e.Row.Cells[18].Text = "Cut-Off";

                if (e.Row.Cells[18].Text == Convert.ToInt32(ApplicationType.PartialPay).ToString())
                    e.Row.Cells[18].Text = "Partial Pay";


                // Unless the setting is exactly "ON", a row with cell 28 "Y" and cell 29 "N"
                // cannot be modified or cancelled.
                if (IPOConfigManager.IPO_ALLOW_MODIFY_IN_EI != "ON" && e.Row.Cells[28].Text.ToString().Trim() == "Y" && e.Row.Cells[29].Text.ToString().Trim() == "N")
                {
                    lnkModify.Enabled = false;
                    chkCancel.Enabled = false;
                }

                // Admins are cut off by calendar date only, so they can still act on the IPO's end
                // date itself. Other users lose Modify and Cancel as soon as the end date and time
                // is reached.
                if (GenericConfigManager.IsAdminUser)
                {
                    if (Convert.ToDateTime(Convert.ToString(drParent["dtIPOEndDate"])).Date < System.DateTime.Now.Date)
                    {
                        lnkModify.Enabled = false;
                        chkCancel.Enabled = false;
                    }
                }
                else
                {
                    if (Convert.ToDateTime(Convert.ToString(drParent["dtIPOEndDate"])) <= System.DateTime.Now)
                    {
                        lnkModify.Enabled = false;
                        chkCancel.Enabled = false;
                    }
                }

                // Child rows are matched on the transaction number in hidden cell 26 and sorted
                // newest revision first. The details link is hidden when the detail table is empty
                // or holds no rows for this transaction.
                GridView grdDetails = (GridView)e.Row.FindControl("grdDetails");
                if (null != dtTradeHistoryDetails && dtTradeHistoryDetails.Rows.Count > 0)
                {
                    DataView view = new DataView(dtTradeHistoryDetails, "nTransactionNo = " + e.Row.Cells[26].Text, "nRevisionNo Desc", DataViewRowState.CurrentRows);
                    if (view.Count > 0)
                        grdDetails.DataSource = view;
                    else
                    {
                        LinkButton lnkDetails = (LinkButton)e.Row.Cells[0].FindControl("lnkDetails");
                        lnkDetails.Visible = false;
                    }
                }
                else
                {
                    LinkButton lnkDetails = (LinkButton)e.Row.Cells[0].FindControl("lnkDetails");
                    lnkDetails.Visible = false;
                }

                // The child grid is bound even without a data source, so it renders empty instead
                // of keeping old rows.
                grdDetails.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "grdTradeHistory_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// CommandArgument is the row index set in RowCreated, so it is a position on the current page.
    /// That position also selects the matching DataKeys entry, which is read by the names sIPOCode
    /// and nApplicationNo.
    /// </summary>
    protected void grdTradeHistory_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            int nRowIndex = Convert.ToInt32(e.CommandArgument);

            DataKey keys = grdTradeHistory.DataKeys[nRowIndex];
            string sIPOCode = keys["sIPOCode"].ToString().ToUpper();
            string nApplicationNo = keys["nApplicationNo"].ToString();

            if (e.CommandName == "View")
            {
                // Both redirects pass false so the rest of the request is not aborted. BidMode 3
                // opens the bid for viewing and BidMode 2 opens it for modification.
                Response.Redirect("frmBidTransactionNew.aspx?IPOCode=" + sIPOCode + "&ApplicationNo=" + nApplicationNo + "&BidMode=3", false);
            }

            if (e.CommandName == "Modify")
            {                
                Response.Redirect("frmBidTransactionNew.aspx?IPOCode=" + sIPOCode + "&ApplicationNo=" + nApplicationNo + "&BidMode=2", false);
            }

            // Acts like an accordion: every row is collapsed first, then only the chosen row is
            // expanded. Its link's command is switched to Minimize so the next click collapses it.
            if (e.CommandName == "Maximize")
            {
                int nCount = grdTradeHistory.Rows.Count;
                for (int i = 0; i < nCount; i++)
                {
                    LinkButton lnkDetails = (LinkButton)grdTradeHistory.Rows[i].FindControl("lnkDetails");
                    lnkDetails.CommandName = "Maximize";
   
                    Image imgToggle = (Image)grdTradeHistory.Rows[i].FindControl("imgToggle");
                    imgToggle.ImageUrl = IMAGESFolder + "bdown.gif";
                    imgToggle.ToolTip = "Click here to view dtails";

                    GridView grdDetails = (GridView)grdTradeHistory.Rows[i].FindControl("grdDetails");
                    grdDetails.Visible = false;
                }
                Image imgToggle1 = (Image)grdTradeHistory.Rows[nRowIndex].FindControl("imgToggle");
                imgToggle1.ImageUrl = IMAGESFolder + "bup.gif";
                imgToggle1.ToolTip = "Click here to minimize";
                LinkButton lnkDetails1 = (LinkButton)grdTradeHistory.Rows[nRowIndex].FindControl("lnkDetails");
                lnkDetails1.CommandName = "Minimize";
                GridView grdDetails1 = (GridView)grdTradeHistory.Rows[nRowIndex].FindControl("grdDetails");
                grdDetails1.Visible = true;
            }
            else if (e.CommandName == "Minimize")
            {
                Image imgToggle = (Image)grdTradeHistory.Rows[nRowIndex].FindControl("imgToggle");
                imgToggle.ImageUrl = IMAGESFolder + "bdown.gif";
                imgToggle.ToolTip = "Click here to view dtails";
                LinkButton lnkDetails = (LinkButton)grdTradeHistory.Rows[nRowIndex].FindControl("lnkDetails");
                lnkDetails.CommandName = "Maximize";
                GridView grdDetails = (GridView)grdTradeHistory.Rows[nRowIndex].FindControl("grdDetails");
                grdDetails.Visible = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "grdTradeHistory_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// RowCreated runs for every row on each request, including rows rebuilt from view state on
    /// postback. Without it the links would carry no index for RowCommand to read.
    /// </summary>
    protected void grdTradeHistory_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkView = (LinkButton)e.Row.Cells[3].FindControl("lnkView");
                lnkView.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkModify = (LinkButton)e.Row.Cells[2].FindControl("lnkModify");
                lnkModify.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkDetails = (LinkButton)e.Row.Cells[0].FindControl("lnkDetails");
                lnkDetails.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "grdTradeHistory_RowCreated", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// The grid is not cached, so changing page runs the full query again with the current filter
    /// values.
    /// </summary>
    protected void grdTradeHistory_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        try
        {
            grdTradeHistory.PageIndex = e.NewPageIndex;
            BindTradeHistory();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "grdTradeHistory_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Uses the same hundredths-to-two-decimals rule and the same status and application-type
    /// labels as the parent grid, but at this grid's own cell positions (6 to 8, 11 and 16). It
    /// does not enable or disable any controls.
    /// </summary>
    protected void grdDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                e.Row.Cells[2].Style.Add("display", "none");
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                double celValue;

                if (e.Row.Cells[6].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[6].Text) / 100;
                    e.Row.Cells[6].Text = celValue.ToString("0.00");
                }
                if (e.Row.Cells[7].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[7].Text) / 100;
                    e.Row.Cells[7].Text = celValue.ToString("0.00");
                }
                if (e.Row.Cells[8].Text.Length > 0)
                {
                    celValue = Convert.ToDouble(e.Row.Cells[8].Text) / 100;
                    e.Row.Cells[8].Text = celValue.ToString("0.00");
                }

                if (e.Row.Cells[11].Text.ToString().Trim() == "P")
                    e.Row.Cells[11].Text = "Pending";
                if (e.Row.Cells[11].Text.ToString().Trim() == "M")
                    e.Row.Cells[11].Text = "Modified";
                if (e.Row.Cells[11].Text.ToString().Trim() == "CF")
                    e.Row.Cells[11].Text = "Confirmed";
                if (e.Row.Cells[11].Text.ToString().Trim() == "C")
                {
                    e.Row.Cells[11].Text = "Cancelled";
                }
                if (e.Row.Cells[11].Text.ToString().Trim() == "REJ")
                    e.Row.Cells[11].Text = "Rejected";
                if (e.Row.Cells[11].Text.ToString().Trim() == "RR")
                    e.Row.Cells[11].Text = "Revision Request";
                if (e.Row.Cells[11].Text.ToString().Trim() == "CR")
                {
                    e.Row.Cells[11].Text = "Cancellation Request";
                }
                if (e.Row.Cells[11].Text.ToString().Trim() == "UC")
                {
                    e.Row.Cells[11].Text = "User Cancelled";
                }
                if (e.Row.Cells[11].Text.ToString().Trim() == "AC")
                {
                    e.Row.Cells[11].Text = "Admin Cancelled";
                }
                if (e.Row.Cells[11].Text.ToString().Trim() == "EC")
                {
                    e.Row.Cells[11].Text = "Exchange Cancelled";
                }
                if (e.Row.Cells[11].Text.ToString().Trim() == "RREJ")
                    e.Row.Cells[11].Text = "Revision Rejected";
                if (e.Row.Cells[11].Text.ToString().Trim() == "CREJ")
                {
                    e.Row.Cells[11].Text = "Cancellation Rejected";
                }

                if (e.Row.Cells[16].Text == Convert.ToInt32(ApplicationType.Manual).ToString())
                    e.Row.Cells[16].Text = "Manual";

                if (e.Row.Cells[16].Text == Convert.ToInt32(ApplicationType.Cutoff).ToString())
                    e.Row.Cells[16].Text = "Cut-Off";

                if (e.Row.Cells[16].Text == Convert.ToInt32(ApplicationType.PartialPay).ToString())
                    e.Row.Cells[16].Text = "Partial Pay";
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "grdDetails_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Non-admins are always queried for their own client and group from the session. For admins,
    /// radio value "1" queries one client from the search control, with an optional manual flag;
    /// any other value sends empty IDs with IsClientWise false.
    /// </summary>
    public void BindTradeHistory()
    {
        try
        {
            GenericResponse objGenResponse = new GenericResponse();
            
            string sFromDate = string.Empty;
            string sToDate = string.Empty;

            string sIPOCode = ddlIPOCode.SelectedValue;
            string sExchangeID = ddlExch.SelectedValue;
            string sStatus = ddlStatus.SelectedValue;

            Boolean IsClientWise = false;
            Boolean IsManual = false;

            string sGroupID = string.Empty;
            string sClientId = string.Empty;

            // Dates are turned from the text boxes into the format the query expects before they
            // are passed to GetTradeHistory.
            sFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
            sToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);

            if (GenericConfigManager.IsAdminUser)
            {
                if (rblClient.SelectedValue == "1")
                {
                    IsClientWise = true;

                    if (chkManual.Checked)
                    {
                        IsManual = true;
                    }

                    sClientId = ClientIdSearchUC.ClientId;
                    sGroupID = ClientIdSearchUC.GroupId;

                    // GroupId is read again only when the client and group validate; otherwise the
                    // value read just above is kept.
                    if (ClientIdSearchUC.ValidateClientId(sClientId, sGroupID))
                        sGroupID = ClientIdSearchUC.GroupId;
                }
            }
            else
            {
                IsClientWise = true;
                sGroupID = SessionManager.GetLoggedinUser.GroupId;
                sClientId = SessionManager.GetLoggedinUser.UserId;

            }
     
            Reports objReports = new Reports(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            objGenResponse = objReports.GetTradeHistory(sIPOCode, sExchangeID, sStatus, IsClientWise, IsManual, sClientId, sGroupID, sFromDate, sToDate);

            // Table 0 holds the bid rows and table 1 holds the revision rows. The field is set
            // here, before DataBind, so RowDataBound can see it.
            if (objGenResponse.ResponseDataset != null && objGenResponse.ResponseStatus)
            {
                DataTable dtTradeHistory = objGenResponse.ResponseDataset.Tables[0];
                dtTradeHistoryDetails = objGenResponse.ResponseDataset.Tables[1];

                // When the date validator reports invalid, the new table is not attached, so the
                // following bind does not show results for the rejected filters.
                if (cvPGChequeUpdateValidator.IsValid)
                    grdTradeHistory.DataSource = dtTradeHistory;

                grdTradeHistory.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "BindPGChequeUpdate", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }  
   
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            BindTradeHistory();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Collects every error before deciding. Each message starts with "&lt;br/&gt;&lt;li&gt;" and
    /// the first prefix is cut off, so errors A and B become "A&lt;br/&gt;&lt;li&gt;B". The current
    /// date is written as text and parsed back, which gives midnight today, so a From or To date of
    /// today passes.
    /// </summary>
    protected void cvPGChequeUpdate_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            string strValidationErrorString = string.Empty;

            string sFromDate = string.Empty;
            string sToDate = string.Empty;
            string sCurrentDate = string.Empty;


            sFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
            sToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);
            sCurrentDate = DateTime.Now.ToString("dd-MMM-yyyy");


            if (GenericConfigManager.IsAdminUser && rblClient.SelectedValue == "1" && ClientIdSearchUC.ClientId == string.Empty)
            {
                strValidationErrorString += "<br/><li>Please enter ClientId";
            }

            // The from-date checks are exclusive: a From after To is reported alone, and "after
            // today" is checked only if that first test passes. The To date is always checked
            // against today.
            if (Convert.ToDateTime(sFromDate) > Convert.ToDateTime(sToDate))
            {
                strValidationErrorString += "<br/><li>From date cannot be greater than To date";
            }
            else if (Convert.ToDateTime(sFromDate) > Convert.ToDateTime(sCurrentDate))
            {
                strValidationErrorString += "<br/><li>From date should be less than or equal to current date";
            }

            if (Convert.ToDateTime(sToDate) > Convert.ToDateTime(sCurrentDate))
            {
                strValidationErrorString += "<br/><li>To date should be less than or equal to current date";
            }

            if (strValidationErrorString.Length > 0)
            {
                args.IsValid = false;
                ((CustomValidator)source).ErrorMessage = strValidationErrorString.Substring(("<br/><li>").Length);
            }
            else
            {
                args.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            // A date that cannot be read fails the validation, with a message, instead of passing it.
            args.IsValid = false;
            ((CustomValidator)source).ErrorMessage = "Please enter valid dates (dd/mm/yyyy)";
            ErrorLog.WriteLog("frmTradeHistory.aspx", "cvPGChequeUpdate_ServerValidate", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// After the cancellation call, the grid is rebound so the new statuses and disabled controls
    /// are shown.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {                 
            string sCancelIPOXML = string.Empty;

            sCancelIPOXML = CreateCancelIPOXML();

            Transaction.CancelTransaction(GenericConfigManager.IsAdminUser, sCancelIPOXML, SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, SessionManager.GetLoggedinUser.UserId, SessionManager.GetLoggedinUser.GroupId);

            BindTradeHistory();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "btnCancel_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// One Cancel element is made per checked row, using the application number from hidden cell 3
    /// and the IPO code from cell 5. For example, two checked rows give
    /// &lt;CancelIPODetails&gt;&lt;Cancel&gt;…&lt;/Cancel&gt;&lt;Cancel&gt;…&lt;/Cancel&gt;&lt;/CancelIPODetails&gt;,
    /// and no checked rows give an empty wrapper. If an error occurs before the wrapper is built,
    /// an empty string is returned.
    /// </summary>
    private string CreateCancelIPOXML()
    {
        string strMapXMLString = string.Empty;

        try
        {
            DataTable dtRowColumnPair = new DataTable();
            dtRowColumnPair.Columns.Add("nApplicationNo");
            dtRowColumnPair.Columns.Add("sIPOCode");

            foreach (GridViewRow row in grdTradeHistory.Rows)
            {
                CheckBox chkCancel = (CheckBox)row.Cells[1].FindControl("chkCancel");
                if (chkCancel.Checked)
                {
                    DataRow dr = dtRowColumnPair.NewRow();
                    dr["nApplicationNo"] = row.Cells[3].Text.ToString();
                    dr["sIPOCode"] = row.Cells[5].Text.ToString();

                    dtRowColumnPair.Rows.Add(dr);
                }
            }
            strMapXMLString = CreateElementXML("Cancel", dtRowColumnPair);
            strMapXMLString = "<CancelIPODetails>" + strMapXMLString + "</CancelIPODetails>";
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "CreateExchangeXML", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

        return strMapXMLString;
    }
    /// <summary>
    /// Each row gets a new XmlDocument so it can have its own root element named strRootNodeName,
    /// with one child per column in column order. The documents' InnerXml strings are joined with
    /// no outer wrapper, and the element text is escaped by XmlDocument. If an error occurs, the
    /// rows finished so far are returned.
    /// </summary>
    private string CreateElementXML(string strRootNodeName, DataTable dtRowColumnPair)
    {
        string strXML = "";
        try
        {
            XmlDocument objXmlDocument = null;
            XmlNode objRootNode = null;
            XmlNode objXmlNode = null;

            for (int j = 0; j < dtRowColumnPair.Rows.Count; j++)
            {
                objXmlDocument = new XmlDocument();

                objRootNode = objXmlDocument.CreateNode(XmlNodeType.Element, strRootNodeName, string.Empty);

                for (int i = 0; i < dtRowColumnPair.Columns.Count; i++)
                {
                    objXmlNode = objXmlDocument.CreateElement(dtRowColumnPair.Columns[i].ColumnName);
                    objXmlNode.InnerText = dtRowColumnPair.Rows[j][i].ToString();
                    objRootNode.AppendChild(objXmlNode);
                }

                objXmlDocument.AppendChild(objRootNode);
                strXML = strXML + objXmlDocument.InnerXml;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTradeHistory.aspx", "CreateElementXML", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

        return strXML;
    }
}
