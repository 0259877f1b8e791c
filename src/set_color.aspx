<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="set_color.aspx.cs" Inherits="BriveVan.set_color" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>設定顏色文字</title>
</head>
<body>
    <form id="form1" runat="server">
        <div><asp:Label ID="label1" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox1" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label2" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox2" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label3" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox3" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label4" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox4" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label5" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox5" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label6" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox6" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label7" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox7" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label8" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox8" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label9" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox9" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label10" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox10" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label11" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox11" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label12" runat="server" Text="　　　　"></asp:Label> <asp:TextBox ID="textbox12" runat="server"></asp:TextBox></div>
        <asp:Button ID="button_cancel" runat="server" Text="取消" OnClick="button_cancel_Click" />
        <asp:Button ID="button_submit" runat="server" Text="送出" OnClick="button_submit_Click" />
    </form>
</body>
</html>
