<%@ Page Title="Protocollo - Utenti" Language="C#" MasterPageFile="~/SecureArea/SA.master" AutoEventWireup="true" Inherits="Protocollo.SecureArea.editUtenti" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="asp" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h2>Utenti</h2>
    <p><asp:Label ID="lblMsg" runat="server" /></p>
    <p><asp:LinkButton ID="LinkButton1" runat="server" Text="Nuovo utente" PostBackUrl="~/SecureArea/editUtente.aspx" /></p>
    <asp:GridView ID="gvAnagrafiche" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="cognome_nome" HeaderText="Cognome e nome" />
            <asp:BoundField DataField="userid" HeaderText="Username" />
            <asp:BoundField DataField="email" HeaderText="Email" />
            <asp:BoundField DataField="level" HeaderText="Livello" />
            <asp:BoundField DataField="ambito" HeaderText="Ambito" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Modifica" CommandArgument='<%# Eval("id_user") %>' OnClick="ImageButton1_Click" />
                    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Elimina" CommandArgument='<%# Eval("id_user") %>' OnClick="ImageButton2_Click" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
