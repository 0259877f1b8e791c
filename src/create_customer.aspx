<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="create_customer.aspx.cs" Inherits="BriveVan.create_customer" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新增客戶</title>
</head>
<body>
    <form id="form1" runat="server">
        <div><asp:Label ID="label_id" runat="server" Text="編號："></asp:Label><asp:TextBox ID="textbox_id" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_name" runat="server" Text="姓名："></asp:Label><asp:TextBox ID="textbox_name" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label_gender" runat="server" Text="性別："></asp:Label><asp:TextBox ID="textbox_gender" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label_phone" runat="server" Text="電話："></asp:Label><asp:TextBox ID="textbox_phone" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label_work" runat="server" Text="職業："></asp:Label><asp:TextBox ID="textbox_work" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label_group" runat="server" Text="組別："></asp:Label><asp:TextBox ID="textbox_group" runat="server"></asp:TextBox></div>
        <asp:Button ID="button_cancel" runat="server" Text="取消" OnClick="button_cancel_Click" />
        <asp:Button ID="button_submit" runat="server" Text="送出" OnClick="button_submit_Click" />
    </form>
</body>
</html>
