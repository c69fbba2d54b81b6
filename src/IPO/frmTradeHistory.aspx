<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmTradeHistory.aspx.cs" Inherits="IPO_frmTradeHistory" %>
<%@ Register TagPrefix="uc" TagName="ClientIdSearch" Src="~/UserControls/ClientIdSearch.ascx" %>
<%@ Register TagPrefix="uc" TagName="DateBox" Src="~/UserControls/DateBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Trade History</title>
    <script type="text/javascript">
        // "0" (all clients) disables the client search's inputs, "1" (one client) enables them.
        function ClientSelectionChanged(value) {
            var inputs = document.getElementById('ClientIdSearch').querySelectorAll('input, select');
            for (var i = 0; i < inputs.length; i++)
                inputs[i].disabled = (value == '0');
        }
    </script>
</head>
<body>
    <form id="frmTradeHistory" runat="server">
        <table>
            <tr>
                <td>IPO Code</td>
                <td><asp:DropDownList ID="ddlIPOCode" runat="server" /></td>
                <td>Exchange</td>
                <td><asp:DropDownList ID="ddlExch" runat="server" /></td>
                <td>Status</td>
                <td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
            </tr>
            <tr>
                <td>Client</td>
                <td>
                    <asp:RadioButtonList ID="rblClient" runat="server" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblClient_SelectionChanged">
                        <asp:ListItem Value="0" Text="All Clients" Selected="True" />
                        <asp:ListItem Value="1" Text="One Client" />
                    </asp:RadioButtonList>
                </td>
                <td colspan="3" id="ClientIdSearch"><uc:ClientIdSearch ID="ClientIdSearchUC" runat="server" Enabled="false" /></td>
                <td><asp:CheckBox ID="chkManual" runat="server" Text="Manual" /></td>
            </tr>
            <tr>
                <td>From Date</td>
                <td><uc:DateBox ID="txtFromDate" runat="server" /></td>
                <td>To Date</td>
                <td><uc:DateBox ID="txtToDate" runat="server" /></td>
                <td colspan="2">
                    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
                </td>
            </tr>
        </table>
        <asp:CustomValidator ID="cvPGChequeUpdateValidator" runat="server" Display="Dynamic" ForeColor="Red" OnServerValidate="cvPGChequeUpdate_ServerValidate" />

        <asp:GridView ID="grdTradeHistory" runat="server" AutoGenerateColumns="false" DataKeyNames="sIPOCode,nApplicationNo"
            AllowPaging="true" PageSize="10" EmptyDataText="No records found"
            OnRowDataBound="grdTradeHistory_RowDataBound" OnRowCommand="grdTradeHistory_RowCommand"
            OnRowCreated="grdTradeHistory_RowCreated" OnPageIndexChanging="grdTradeHistory_PageIndexChanging">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDetails" runat="server" CommandName="Maximize"><asp:Image ID="imgToggle" runat="server" /></asp:LinkButton>
                        <asp:GridView ID="grdDetails" runat="server" AutoGenerateColumns="false" Visible="false" OnRowDataBound="grdDetails_RowDataBound">
                            <Columns>
                                <asp:BoundField DataField="nRevisionNo" HeaderText="Revision No" />
                                <asp:BoundField DataField="nApplicationNo" HeaderText="Application No" />
                                <asp:BoundField DataField="nTransactionNo" />
                                <asp:BoundField DataField="sIPOCode" HeaderText="IPO Code" />
                                <asp:BoundField DataField="sExchangeName" HeaderText="Exchange" />
                                <asp:BoundField DataField="nQuantity" HeaderText="Quantity" />
                                <asp:BoundField DataField="nBidPrice" HeaderText="Price" />
                                <asp:BoundField DataField="nBidAmount" HeaderText="Amount" />
                                <asp:BoundField DataField="nAmountBlocked" HeaderText="Amount Blocked" />
                                <asp:BoundField DataField="sClientId" HeaderText="Client Id" />
                                <asp:BoundField DataField="sGroupID" HeaderText="Group" />
                                <asp:BoundField DataField="sBidStatusCode" HeaderText="Status" />
                                <asp:BoundField DataField="sCategory" HeaderText="Category" />
                                <asp:BoundField DataField="sBidID" HeaderText="Bid Id" />
                                <asp:BoundField DataField="sExchangeOrderNo" HeaderText="Exchange Order No" />
                                <asp:BoundField DataField="dtRevisionDate" HeaderText="Revision Date" />
                                <asp:BoundField DataField="nApplicationType" HeaderText="Application Type" />
                            </Columns>
                        </asp:GridView>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Cancel">
                    <ItemTemplate><asp:CheckBox ID="chkCancel" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Modify">
                    <ItemTemplate><asp:LinkButton ID="lnkModify" runat="server" CommandName="Modify" Text="Modify" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="nApplicationNo" />
                <asp:TemplateField HeaderText="Application No">
                    <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="sIPOCode" HeaderText="IPO Code" />
                <asp:BoundField DataField="sExchangeName" HeaderText="Exchange" />
                <asp:BoundField DataField="nQuantity" HeaderText="Quantity" />
                <asp:BoundField DataField="nBidPrice" HeaderText="Price" />
                <asp:BoundField DataField="nBidAmount" HeaderText="Amount" />
                <asp:BoundField DataField="nAmountBlocked" HeaderText="Amount Blocked" />
                <asp:BoundField DataField="sClientId" HeaderText="Client Id" />
                <asp:BoundField DataField="sGroupID" HeaderText="Group" />
                <asp:BoundField DataField="sBidStatusCode" HeaderText="Status" />
                <asp:BoundField DataField="sClientName" HeaderText="Client Name" />
                <asp:BoundField DataField="sCategory" HeaderText="Category" />
                <asp:BoundField DataField="sBidID" HeaderText="Bid Id" />
                <asp:BoundField DataField="nRevisions" HeaderText="Revisions" />
                <asp:BoundField DataField="nApplicationType" HeaderText="Application Type" />
                <asp:BoundField DataField="dtBidDate" HeaderText="Bid Date" />
                <asp:BoundField DataField="sExchangeOrderNo" HeaderText="Exchange Order No" />
                <asp:BoundField DataField="sPANNo" HeaderText="PAN" />
                <asp:BoundField DataField="sUPIId" HeaderText="UPI Id" />
                <asp:BoundField DataField="sEnteredBy" HeaderText="Entered By" />
                <asp:BoundField DataField="sBidSource" HeaderText="Source" />
                <asp:BoundField DataField="sRemarks" HeaderText="Remarks" />
                <asp:BoundField DataField="nTransactionNo" />
                <asp:BoundField DataField="nExchangeID" />
                <asp:BoundField DataField="sSentToExchange" />
                <asp:BoundField DataField="sExchConfirmed" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
