<%@ Page Title="Protocollo - Modifica" Language="C#" MasterPageFile="~/SecureArea/SA.master" AutoEventWireup="true" Inherits="Protocollo.SecureArea.modProtocollo" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Modifica protocollo</h2>
    <p><asp:Label ID="lblMsg" runat="server" /></p>
    <asp:Panel ID="pnlAmbitoAdmin" runat="server" Visible="false">
        <p>Ambito: <asp:Label ID="lblAmbito" runat="server" /></p>
    </asp:Panel>
    <p>Numero: <asp:Label ID="lblNumero" runat="server" /> Data: <asp:Label ID="lblData" runat="server" /></p>
    <p>Oggetto: <asp:TextBox ID="tbOggetto" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbOggetto" ErrorMessage="Inserire l'oggetto" /></p>
    <p>Destinatario: <asp:TextBox ID="tbDestinatario" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbDestinatario" ErrorMessage="Inserire il destinatario" /></p>
    <p>Mittente: <asp:TextBox ID="tbMittente" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tbMittente" ErrorMessage="Inserire il mittente" /></p>
    <p>Note: <asp:TextBox ID="tbNote" runat="server" /></p>
    <p>File: <asp:ImageButton ID="imbFile" runat="server" AlternateText="Apri" />
        <asp:HiddenField ID="hfFilePath" runat="server" />
        <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p><asp:Button ID="btnSalva" runat="server" Text="Salva" OnClick="btnSalva_Click" /></p>
</asp:Content>
