<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="create_record.aspx.cs" Inherits="BriveVan.create_record" Culture="zh-TW" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新增病歷</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Label ID="label_date" runat="server" Text="日期："></asp:Label><asp:TextBox ID="textbox_date" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:Button ID="button_date" runat="server" Text="選取日期" OnClick="button_date_Click" />
        </div>
        <div>
            <asp:DropDownList ID="dropdownlist_year" runat="server" AutoPostBack="true" Visible="false" OnSelectedIndexChanged="dropdownlist_year_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="dropdownlist_month" runat="server" AutoPostBack="true" Visible="false" OnSelectedIndexChanged="dropdownlist_month_SelectedIndexChanged"></asp:DropDownList>
            <asp:Calendar ID="calendar_date" runat="server" Visible="false" OnSelectionChanged="calendar_date_SelectionChanged"></asp:Calendar>
        </div>
        <div><asp:Label ID="label_name" runat="server" Text="姓名："></asp:Label><asp:TextBox ID="textbox_name" runat="server" ReadOnly="true"></asp:TextBox></div>
        <div><asp:Label ID="label_charge" runat="server" Text="收費："></asp:Label><asp:TextBox ID="textbox_charge" runat="server"></asp:TextBox></div>
        <div><asp:Label ID="label_note" runat="server" Text="病歷："></asp:Label><asp:TextBox ID="textbox_note" runat="server" TextMode="MultiLine" Rows="8" Columns="60"></asp:TextBox></div>
        <asp:Button ID="button_cancel" runat="server" Text="取消" OnClick="button_cancel_Click" />
        <asp:Button ID="button_submit" runat="server" Text="送出" OnClick="button_submit_Click" />
    </form>
</body>
</html>
