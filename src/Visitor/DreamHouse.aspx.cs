/*
 * Logs a visitor in by matching the typed user name and password against the users table. On a
 * match it stores the user in session and redirects; otherwise it shows an error.
 */
using System;
using System.Data;

public partial class Visitor_DreamHouse : System.Web.UI.Page
{
    AccomodationProperty AP = new AccomodationProperty();

    protected void Button1_Click(object sender, EventArgs e)
    {
        AP.username = TextBox1.Text;
        AP.password = TextBox2.Text;
        DataTable dt = AP.UserLoginData(AP);
        if (dt.Rows.Count > 0)
        {
            // Only the first matching row is used, and its values are stored in session as
            // strings.
            Session["UserId"] = dt.Rows[0]["userid"].ToString();
            Session["UserName"] = dt.Rows[0]["username"].ToString();
            Session["UImage"] = dt.Rows[0]["profile_image"].ToString();
            Response.Redirect("../Buyer/Default.aspx");
        }
        else
        {
            Label1.Text = "Wrong user name or password";
        }
    }
}
