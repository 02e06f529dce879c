<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DreamHouse.aspx.cs" Inherits="Visitor_DreamHouse" %>
<html>
<body>
<form id="form1" runat="server">
    <h1>Dream House</h1>
    User Name <asp:TextBox ID="TextBox1" runat="server" /><br />
    Password <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /><br />
    <asp:Button ID="Button1" runat="server" Text="Login" OnClick="Button1_Click" />
    <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</form>
</body>
</html>
