<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Buyer_Default" %>
<html>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h1>My Profile</h1>
    <asp:DataList ID="DataList1" runat="server" OnEditCommand="DataList1_EditCommand" OnCancelCommand="DataList1_CancelCommand" OnUpdateCommand="DataList1_UpdateCommand">
        <ItemTemplate>
            <asp:Image ID="Image1" runat="server" ImageUrl='<%# Eval("profile_image") %>' Width="120" /><br />
            Name: <%# Eval("firstname") %> <%# Eval("lastname") %><br />
            Gender: <%# Eval("gender") %><br />
            Date of Birth: <%# Eval("dob", "{0:yyyy-MM-dd}") %><br />
            Address: <%# Eval("address") %><br />
            City: <%# Eval("cityname") %><br />
            State: <%# Eval("statename") %><br />
            Country: <%# Eval("countryname") %><br />
            Pincode: <%# Eval("pincode") %><br />
            Mobile: <%# Eval("mobile") %><br />
            Email: <%# Eval("email") %><br />
            <asp:Button ID="Button1" runat="server" CommandName="Edit" Text="Edit" />
        </ItemTemplate>
        <EditItemTemplate>
            <asp:Image ID="Image2" runat="server" ImageUrl='<%# Eval("profile_image") %>' Width="120" />
            <asp:FileUpload ID="FileUpload1" runat="server" /><br />
            First Name <asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("firstname") %>' /><br />
            Last Name <asp:TextBox ID="TextBox2" runat="server" Text='<%# Eval("lastname") %>' /><br />
            Gender <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal" SelectedValue='<%# Eval("gender") %>'>
                <asp:ListItem>Male</asp:ListItem>
                <asp:ListItem>Female</asp:ListItem>
            </asp:RadioButtonList>
            Date of Birth <asp:TextBox ID="TextBox3" runat="server" Text='<%# Eval("dob", "{0:yyyy-MM-dd}") %>' /><br />
            Address <asp:TextBox ID="TextBox4" runat="server" Text='<%# Eval("address") %>' /><br />
            Country <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /><br />
            State <asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged" /><br />
            City <asp:DropDownList ID="DropDownList3" runat="server" /><br />
            Pincode <asp:TextBox ID="TextBox5" runat="server" Text='<%# Eval("pincode") %>' /><br />
            Mobile <asp:TextBox ID="TextBox6" runat="server" Text='<%# Eval("mobile") %>' /><br />
            Email <asp:TextBox ID="TextBox7" runat="server" Text='<%# Eval("email") %>' /><br />
            <asp:Button ID="Button3" runat="server" CommandName="Update" Text="Update" />
            <asp:Button ID="Button4" runat="server" CommandName="Cancel" Text="Cancel" />
        </EditItemTemplate>
    </asp:DataList>
    <h2>Change Password</h2>
    Old Password <asp:TextBox ID="TextBox8" runat="server" TextMode="Password" /><br />
    New Password <asp:TextBox ID="TextBox9" runat="server" TextMode="Password" /><br />
    <asp:Button ID="Button2" runat="server" Text="Change" OnClick="Button2_Click" />
</form>
</body>
</html>
