<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="BriveVan.WebForm1" EnableEventValidation="false" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客戶清單</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Label ID="label_search" runat="server" Text="搜尋姓名或電話："></asp:Label>
            <asp:TextBox ID="textbox_search" runat="server"></asp:TextBox>
            <asp:Button ID="button_search" runat="server" Text="搜尋" OnClick="button_search_Click" />
            <asp:Label ID="label_groups" runat="server" Text="群組："></asp:Label>
            <asp:DropDownList ID="dropdownlist_groups" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropdownlist_groups_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <asp:GridView ID="gridview_customers" runat="server" AutoGenerateColumns="false"
            OnRowDataBound="gridview_customers_RowDataBound" OnSelectedIndexChanged="gridview_customers_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:Button ID="button_update" runat="server" Text="修改" OnClick="button_update_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="編號">
                    <ItemTemplate><asp:Label ID="label_id" runat="server" Text='<%# Eval("ID") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="姓名" />
                <asp:BoundField DataField="Gender" HeaderText="性別" />
                <asp:BoundField DataField="Phone" HeaderText="電話" />
                <asp:BoundField DataField="Work" HeaderText="職業" />
                <asp:BoundField DataField="Group" HeaderText="組別" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="button_create" runat="server" Text="新增客戶" OnClick="button_create_Click" />
    </form>
</body>
</html>
