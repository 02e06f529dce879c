/*
 * Lets a signed-in buyer view and edit their profile in a DataList and change their password.
 * Page_Load sends visitors without Session["UImage"] away and binds the profile on the first
 * request. The edit command switches the list into edit mode, rebinds it, then fills the country,
 * state and city dropdowns in that order, preselecting each stored name. A country change
 * refreshes states and then cities. Update validates the edited fields, saves any uploaded image
 * and writes everything through the shared AP object before leaving edit mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Buyer_Default : System.Web.UI.Page
{
    /// <summary>
    /// A new page, and so a new AP, is built for each request, so handlers set every AP field they
    /// need before calling it.
    /// </summary>
    AccomodationProperty AP = new AccomodationProperty();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Session["UImage"] serves as the signed-in marker here; without it the visitor is
        // redirected and the rest of the load does not run.
        if (Session["UImage"] == null)
        {
            Response.Redirect("../Visitor/DreamHouse.aspx");
        }
        // Handlers that change the list rebind it themselves, so binding here only on the first
        // request avoids overwriting their work.
        if (!IsPostBack)
        {
            FillUserProfile();
        }
    }

    private void FillUserProfile()
    {
        // Convert.ToInt16 limits user ids to -32768..32767; an id such as 40000 throws
        // OverflowException.
        DataList1.DataSource = AP.GetUserProfile(Convert.ToInt16(Session["UserId"].ToString()));
        DataList1.DataBind();
    }


    private void FillCountry()
    {
    }

    private void FillStatebyCountry()
    {
    }
    private void FillCitybyState()
    {
    }

    protected void DataList1_EditCommand(object source, DataListCommandEventArgs e)
    {
        // The index must be set before rebinding so this item is rendered from the edit template,
        // because the dropdowns looked up below only exist after that bind.
        DataList1.EditItemIndex = e.Item.ItemIndex;
        FillUserProfile();
        DropDownList ddlcountry = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList1");
        DropDownList ddlstate = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList2");
        DropDownList ddlcity = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList3"); 
        
        ddlcountry.DataSource = AP.GetCountries();
        ddlcountry.DataTextField = "countryname";
        ddlcountry.DataValueField = "country_id";
        ddlcountry.DataBind();

        // The profile is read again to get the stored country, state and city names; only the
        // first row is used.
        DataTable dt = AP.GetUserProfile(Convert.ToInt16(Session["UserId"].ToString()));
        
        // Items are matched by display text because the profile holds names, not ids. If nothing
        // matches, SelectedItem falls back to the first item, so states load for the first
        // country.
        foreach (ListItem li in ddlcountry.Items)
        {
            if (li.Text == dt.Rows[0]["countryname"].ToString())
            {
                li.Selected = true;
            }
        }

        // The order is required: states depend on the selected country, and cities depend on the
        // selected state.
        ddlstate.DataSource = AP.GetStateByCountry(ddlcountry.SelectedItem.Text);
        ddlstate.DataTextField = "statename";
        ddlstate.DataValueField = "state_id";
        ddlstate.DataBind();

        foreach (ListItem li in ddlstate.Items)
        {
            if (li.Text == dt.Rows[0]["statename"].ToString())
            {
                li.Selected = true;
            }
        }

        ddlcity.DataSource = AP.GetCitiesbyState(ddlstate.SelectedItem.Text);
        ddlcity.DataTextField = "cityname";
        ddlcity.DataValueField = "city_id";
        ddlcity.DataBind();
        foreach (ListItem li in ddlcity.Items)
        {
            if (li.Text == dt.Rows[0]["cityname"].ToString())
            {
                li.Selected = true;
            }
        }
    }

    protected void DataList1_CancelCommand(object source, DataListCommandEventArgs e)
    {
        // Setting -1 takes the list out of edit mode, and the rebind shows the read-only template.
        DataList1.EditItemIndex = -1;
        FillUserProfile();
    }
    
    protected void DataList1_UpdateCommand(object source, DataListCommandEventArgs e)
    {
        FileUpload FileUpload1 = (FileUpload)DataList1.Items[e.Item.ItemIndex].FindControl("FileUpload1");
        Image img2 = (Image)DataList1.Items[e.Item.ItemIndex].FindControl("Image2");
        // The GUID prefix keeps saved names unique, so an upload named house.png is stored as the
        // GUID text followed by house.png.
        string sImageName = System.Guid.NewGuid() + System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
        if (FileUpload1.HasFile && IsImageFileName(sImageName))
        {
            FileUpload1.SaveAs(Server.MapPath("../images/user/" + sImageName));
            AP.profile_image = "../images/user/" + sImageName;
        }
        else
        {
            // When there is no valid new upload, the image URL already shown in Image2 is kept.
            AP.profile_image = img2.ImageUrl;
        }
        TextBox txtfirstname = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox1");
        TextBox txtlastname = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox2");
        RadioButtonList rdo = (RadioButtonList)DataList1.Items[e.Item.ItemIndex].FindControl("RadioButtonList1");
        TextBox txtdob = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox3");
        TextBox txtaddress = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox4");
        DropDownList ddlcountry = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList1");
        DropDownList ddlstate = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList2");
        DropDownList ddlcity = (DropDownList)DataList1.Items[e.Item.ItemIndex].FindControl("DropDownList3");
        TextBox txtpincode = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox5");
        TextBox txtmobile = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox6");
        TextBox txtemail = (TextBox)DataList1.Items[e.Item.ItemIndex].FindControl("TextBox7");

        // The checks short-circuit, so the first failure stops the rest. For example, a pincode of
        // 56a001 fails the double parse, shows the alert and returns without saving, and the list
        // stays in edit mode.
        if (!DateTime.TryParse(txtdob.Text, out AP.dob) || !double.TryParse(txtpincode.Text, out AP.pincode) || !double.TryParse(txtmobile.Text, out AP.mobile))
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Enter Correct Details');", true);
            return;
        }
        AP.userid = Convert.ToInt16(Session["UserId"].ToString());
        AP.firstname = txtfirstname.Text;
        AP.lastname = txtlastname.Text;
        AP.gender = rdo.SelectedItem.Text;
        AP.address = txtaddress.Text;
        AP.countryname = ddlcountry.SelectedItem.Text;
        AP.statename =  ddlstate.SelectedItem.Text;
        AP.cityname = ddlcity.SelectedItem.Text;
        AP.email = txtemail.Text ;
        
        AP.UpdateUserProfile(AP);
        DataList1.EditItemIndex = -1;
        FillUserProfile();
    }

    /// <summary>
    /// Accepts a name only if its extension matches one of the installed image decoders. Each
    /// decoder lists patterns such as *.PNG, which become .PNG after the star is trimmed and are
    /// compared with the extension ignoring case.
    /// </summary>
    private static bool IsImageFileName(string fileName)
    {
        string ext = System.IO.Path.GetExtension(fileName);
        if (string.IsNullOrEmpty(ext))
        {
            return false;
        }
        foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
        {
            foreach (string pattern in codec.FilenameExtension.Split(';'))
            {
                if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This handler assumes an item is in edit mode, since EditItemIndex is used directly as
        // the item index.
        DropDownList ddlcountry = (DropDownList)DataList1.Items[DataList1.EditItemIndex].FindControl("DropDownList1");
        DropDownList ddlstate = (DropDownList)DataList1.Items[DataList1.EditItemIndex].FindControl("DropDownList2");

        ddlstate.DataSource = AP.GetStateByCountry(ddlcountry.SelectedItem.Text);
        ddlstate.DataTextField = "statename";
        ddlstate.DataValueField = "state_id";
        ddlstate.DataBind();

        // The stored state is preselected only if it appears under the newly chosen country;
        // otherwise the first state is used.
        DataTable dt = AP.GetUserProfile(Convert.ToInt16(Session["UserId"].ToString()));
        
        foreach (ListItem li in ddlstate.Items)
        {
            if (li.Text == dt.Rows[0]["statename"].ToString())
            {
                li.Selected = true;
            }
        }
        // Selecting an item in code raises no change event, so the city refresh is called directly
        // to keep cities consistent with the new state.
        DropDownList2_SelectedIndexChanged(sender, e);
    }
    
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddlstate = (DropDownList)DataList1.Items[DataList1.EditItemIndex].FindControl("DropDownList2");
        DropDownList ddlcity = (DropDownList)DataList1.Items[DataList1.EditItemIndex].FindControl("DropDownList3");

        ddlcity.DataSource = AP.GetCitiesbyState(ddlstate.SelectedItem.Text);
        ddlcity.DataTextField = "cityname";
        ddlcity.DataValueField = "city_id";
        ddlcity.DataBind();
        DataTable dt = AP.GetUserProfile(Convert.ToInt16(Session["UserId"].ToString()));

        foreach (ListItem li in ddlcity.Items)
        {
            if (li.Text == dt.Rows[0]["cityname"].ToString())
            {
                li.Selected = true;
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // The old password is checked by running the login query with the session's user name and
        // TextBox8, and any returned row counts as a match. AP.password is then reused to carry
        // the new password from TextBox9.
        AP.username = Session["UserName"].ToString();
        AP.password = TextBox8.Text;
        DataTable dt = AP.UserLoginData(AP);
        if (dt.Rows.Count > 0)
        {
            AP.password = TextBox9.Text;
            AP.ChangePasswordUser(AP);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Password Successfully Changed');", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Enter Correct Old Password');", true);
        }
    }
    
}
