<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="medical_record.aspx.cs" Inherits="BriveVan.medical_record" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>病歷記錄</title>
</head>
<body>
    <form id="form1" runat="server">
        <div><asp:Label ID="label_id" runat="server" Text="編號："></asp:Label><asp:TextBox ID="textbox_id" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_name" runat="server" Text="姓名："></asp:Label><asp:TextBox ID="textbox_name" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_gender" runat="server" Text="性別："></asp:Label><asp:TextBox ID="textbox_gender" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_phone" runat="server" Text="電話："></asp:Label><asp:TextBox ID="textbox_phone" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_work" runat="server" Text="職業："></asp:Label><asp:TextBox ID="textbox_work" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_group" runat="server" Text="組別："></asp:Label><asp:TextBox ID="textbox_group" runat="server" ReadOnly="true"></asp:TextBox></div>
        <asp:Button ID="button_home" runat="server" Text="回客戶清單" OnClick="button_home_Click" />
        <asp:Button ID="button_color" runat="server" Text="設定顏色文字" OnClick="button_color_Click" />
        <asp:Button ID="button_create" runat="server" Text="新增病歷" OnClick="button_create_Click" />
        <div>同組成員：</div>
        <asp:CheckBoxList ID="checkboxlist_group_members" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="checkboxlist_group_members_SelectedIndexChanged"></asp:CheckBoxList>
        <asp:GridView ID="gridview_records" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridview_records_RowDataBound">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="日期" />
                <asp:BoundField DataField="Name" HeaderText="姓名" />
                <asp:BoundField DataField="Note" HeaderText="病歷" HtmlEncode="false" />
                <asp:BoundField DataField="Charge" HeaderText="收費" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
