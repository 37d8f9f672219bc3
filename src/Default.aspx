<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Журнал документов</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
            <asp:ListItem>Входящие</asp:ListItem>
            <asp:ListItem>Исходящие</asp:ListItem>
            <asp:ListItem>Внутренние</asp:ListItem>
        </asp:DropDownList>
        <asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged"
            DataSourceID="SqlDataSource4" DataTextField="naim" DataValueField="naim" />
        <asp:DropDownList ID="DropDownList3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList3_SelectedIndexChanged">
            <asp:ListItem>Все</asp:ListItem>
            <asp:ListItem>Не исполненные</asp:ListItem>
            <asp:ListItem>На контроле</asp:ListItem>
            <asp:ListItem>Исполненные</asp:ListItem>
        </asp:DropDownList>
        <asp:SqlDataSource ID="SqlDataSource4" runat="server" ConnectionString="<%$ ConnectionStrings:DefaultConnection %>" ProviderName="Npgsql"
            SelectCommand="SELECT naim FROM rekv ORDER BY nn" />

        <asp:Panel ID="Panel3" runat="server">
            <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" />
            <asp:GridView ID="GridView2" runat="server" DataSourceID="SqlDataSource2" Visible="false" />
            <asp:GridView ID="GridView3" runat="server" DataSourceID="SqlDataSource3" Visible="false" />
        </asp:Panel>
        <asp:Panel ID="Panel4" runat="server" Visible="false" />
        <asp:Panel ID="Panel5" runat="server" Visible="false" />
        <asp:Panel ID="Panel6" runat="server" Visible="false" />

        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:DefaultConnection %>" ProviderName="Npgsql" CancelSelectOnNullParameter="false">
            <SelectParameters>
                <asp:SessionParameter Name="bassa" SessionField="baas" />
                <asp:SessionParameter Name="uusa" SessionField="usverr" />
                <asp:SessionParameter Name="adda" SessionField="aad" />
            </SelectParameters>
        </asp:SqlDataSource>
        <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:DefaultConnection %>" ProviderName="Npgsql" CancelSelectOnNullParameter="false">
            <SelectParameters>
                <asp:SessionParameter Name="bassa" SessionField="baas" />
                <asp:SessionParameter Name="uusa" SessionField="usverr" />
                <asp:SessionParameter Name="adda" SessionField="aad" />
            </SelectParameters>
        </asp:SqlDataSource>
        <asp:SqlDataSource ID="SqlDataSource3" runat="server" ConnectionString="<%$ ConnectionStrings:DefaultConnection %>" ProviderName="Npgsql" CancelSelectOnNullParameter="false">
            <SelectParameters>
                <asp:SessionParameter Name="bassa" SessionField="baas" />
                <asp:SessionParameter Name="uusa" SessionField="usverr" />
                <asp:SessionParameter Name="adda" SessionField="aad" />
            </SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
