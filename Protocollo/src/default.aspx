<%@ Page Title="Protocollo - Accesso" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="Protocollo.Default" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Accesso</h2>
    <p>Username: <asp:TextBox ID="tbUserId" runat="server" /></p>
    <p>Password: <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="Accedi" OnClick="btnLogin_Click" /></p>
    <asp:Label ID="Label1" runat="server" Visible="false" />
</asp:Content>
