<%@ Page Title="Protocollo - Ambiti" Language="C#" MasterPageFile="~/SecureArea/SA.master" AutoEventWireup="true" Inherits="Protocollo.SecureArea.editAmbito" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="asp" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h2>Ambiti</h2>
    <p>Ambito: <asp:TextBox ID="tbAmbito" runat="server" />
        <asp:Label ID="lblMsg" runat="server" Visible="false" Text="Il campo non può essere vuoto." /></p>
    <p>Descrizione: <asp:TextBox ID="tbDescr" runat="server" /></p>
    <p><asp:Button ID="btnSalva" runat="server" Text="Salva" OnClick="btnSalva_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="Ambito" HeaderText="Ambito" />
            <asp:BoundField DataField="Ambito_descrizione" HeaderText="Descrizione" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Modifica" CommandArgument='<%# Eval("ID") %>' OnClick="Modifica_Click" />
                    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Elimina" CommandArgument='<%# Eval("ID") %>' OnClick="Delete_Click" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
