<%@ Page Title="Protocollo - Utente" Language="C#" MasterPageFile="~/SecureArea/SA.master" AutoEventWireup="true" Inherits="Protocollo.SecureArea.editUtente" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><asp:Label ID="lblTitolo" runat="server" /></h2>
    <p><asp:Label ID="lblMsg" runat="server" /></p>
    <p>Nome: <asp:TextBox ID="tbNome" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbNome" ErrorMessage="Inserire il nome" /></p>
    <p>Cognome: <asp:TextBox ID="tbCognome" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbCognome" ErrorMessage="Inserire il cognome" /></p>
    <p>Email: <asp:TextBox ID="tbEmail" runat="server" /></p>
    <p>Username: <asp:TextBox ID="tbUserID" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tbUserID" ErrorMessage="Inserire lo username" /></p>
    <p>Password: <asp:TextBox ID="tbPassword" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="tbPassword" ErrorMessage="Inserire la password" /></p>
    <p>Ambito: <asp:DropDownList ID="ddAmbito" runat="server" /></p>
    <p>Livello: <asp:DropDownList ID="ddLevel" runat="server" /></p>
    <p><asp:Button ID="btnAvanti0" runat="server" Text="Salva" OnClick="btnAvanti_Click" /></p>
</asp:Content>
