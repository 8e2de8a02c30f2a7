<%@ Page Title="Protocollo - Archivio" Language="C#" MasterPageFile="~/SecureArea/SA.master" AutoEventWireup="true" Inherits="Protocollo.SecureArea.editProtocollo" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="asp" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server" />
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h2>Archivio</h2>
    <p>Visualizza: <asp:DropDownList ID="ddVisualizza" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddVisualizza_SelectedIndexChanged">
        <asp:ListItem>Tutto</asp:ListItem>
        <asp:ListItem>Ultimo mese E/U</asp:ListItem>
        <asp:ListItem>Entrata</asp:ListItem>
        <asp:ListItem>Uscita</asp:ListItem>
        <asp:ListItem>Ultimo mese Entrata</asp:ListItem>
        <asp:ListItem>Ultimo mese Uscita</asp:ListItem>
    </asp:DropDownList>
    Cerca: <asp:TextBox ID="tbSearch" runat="server" />
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Cerca" OnClick="ImageButton2_Click" /></p>
    <asp:GridView ID="gvProtocollo" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
        OnPageIndexChanging="gvProtocollo_PageIndexChanging" OnSorting="gvProtocollo_Sorting" OnRowDataBound="gvProtocollo_RowDataBound">
        <Columns>
            <asp:BoundField DataField="Numero" HeaderText="Numero" SortExpression="Numero" />
            <asp:BoundField DataField="e_u" HeaderText="E/U" SortExpression="e_u" />
            <asp:BoundField DataField="Ambito" HeaderText="Ambito" SortExpression="Ambito" />
            <asp:BoundField DataField="Data" HeaderText="Data" SortExpression="Data" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Oggetto" HeaderText="Oggetto" />
            <asp:BoundField DataField="Mittente" HeaderText="Mittente" />
            <asp:BoundField DataField="Destinatario" HeaderText="Destinatario" />
            <asp:BoundField DataField="Utente" HeaderText="Utente" />
            <asp:BoundField DataField="Note" HeaderText="Note" />
            <asp:BoundField DataField="Data_modifica" HeaderText="Ultima modifica" />
            <asp:TemplateField HeaderText="File">
                <ItemTemplate>
                    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Apri" Visible='<%# Eval("FilePathVisible") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="imbMod" runat="server" AlternateText="Modifica" CommandArgument='<%# Eval("ID") %>' OnClick="imbMod_Click" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
