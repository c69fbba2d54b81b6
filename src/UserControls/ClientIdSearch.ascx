<%@ Control Language="C#" AutoEventWireup="true" CodeFile="ClientIdSearch.ascx.cs" Inherits="UserControls_ClientIdSearch" %>
Group <asp:DropDownList ID="ddlGroupId" runat="server" />
Client Id <asp:TextBox ID="txtClientId" runat="server" MaxLength="20" />
