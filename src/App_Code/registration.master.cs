/*
 * Registration master page. On first load it fills the country list from logiclayer and puts a
 * "---Select---" entry at the top of the country, state and city lists. Choosing a country or a
 * state rebinds the next list through datalayer. Typing a username checks Usertbl for a duplicate,
 * and choosing security-question index 5 swaps the list for a free-text question box. ImageButton1
 * copies every field into the shared datalayer instance dl, calls Insertdata and redirects to
 * master1.aspx.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class client_side_webform_registration2 : System.Web.UI.MasterPage
{
    SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["cn"]);
    /// <summary>
    /// dl gathers the form values in ImageButton1_Click and getmalefemale, then is passed to its
    /// own Insertdata.
    /// </summary>
    datalayer dl = new datalayer();
    SqlCommand cmd;
    SqlDataAdapter da;

    protected ScriptManager ScriptManager1;
    protected Image Image1;
    protected LinkButton LinkButton3;
    protected LinkButton LinkButton4;
    protected TextBox txt_fname;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected TextBox txt_mname;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected TextBox txt_lname;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox txt_dob;
    protected AjaxControlToolkit.CalendarExtender txt_dob_CalendarExtender;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected RadioButton RadioButton1;
    protected RadioButton RadioButton2;
    protected TextBox txt_mobile;
    protected RegularExpressionValidator RegularExpressionValidator5;
    protected DropDownList dl_country;
    protected DropDownList DropDownList1;
    protected DropDownList DropDownList2;
    protected TextBox txt_emailid;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected Label Label4;
    protected DropDownList dl_sq;
    protected Label Label3;
    protected TextBox TxtOwnQuestion;
    protected TextBox txt_ans;
    protected RequiredFieldValidator RequiredFieldValidator13;
    protected Label Label1;
    protected TextBox txt_use;
    protected Image Image3;
    protected RegularExpressionValidator RegularExpressionValidator6;
    protected Label Label5;
    protected RequiredFieldValidator RequiredFieldValidator10;
    protected TextBox txt_password;
    protected RequiredFieldValidator RequiredFieldValidator11;
    protected RegularExpressionValidator RegularExpressionValidator7;
    protected RegularExpressionValidator RegularExpressionValidator8;
    protected TextBox txt_con_pass;
    protected RequiredFieldValidator RequiredFieldValidator12;
    protected CompareValidator CompareValidator3;
    protected ImageButton ImageButton1;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Image3 is hidden on every request and shown again only by txt_use_TextChanged when the
        // name is free, so the mark disappears on any later postback.
        Image3.Visible = false;
        // This block is skipped on postbacks so that the user's selections and the lists filled by
        // the change handlers are not reset.
        if (!IsPostBack)
        {
            Label3.Visible = false;
            TxtOwnQuestion.Visible = false;
            showcountry();
            // The placeholder is inserted after binding so it sits at index 0, ahead of the bound
            // countries.
            dl_country.Items.Insert(0, "---Select---");
            DropDownList1.Items.Insert(0, "---Select---");
            DropDownList2.Items.Insert(0, "---Select---");

        }

    }


    public void showcountry()
    {

        logiclayer al = new logiclayer();
        // country_bind receives the logiclayer instance itself. Its rows need cnt_name and
        // country_id columns for the text and value fields below.
        dl_country.DataSource = al.country_bind(al);
        dl_country.DataTextField = "cnt_name";
        dl_country.DataValueField = "country_id";
        dl_country.DataBind();


    }
    public void showstate()
    {

        datalayer d = new datalayer();
        // TryParse leaves d.cnt_id at 0 when the value is not numeric. For example, the
        // "---Select---" item's value equals its text, so choosing it passes 0 to state_bind.
        int.TryParse(dl_country.SelectedItem.Value, out d.cnt_id);
        DropDownList1.DataSource = d.state_bind(d);
        DropDownList1.DataTextField = "state_name";
        DropDownList1.DataValueField = "state_id";

        DropDownList1.DataBind();

    }
    public void showcity()
    {
        datalayer d = new datalayer();
        // As with countries, choosing the "---Select---" state leaves d.stateid at 0 for
        // city_bind.
        int.TryParse(DropDownList1.SelectedItem.Value, out d.stateid);
        DropDownList2.DataSource = d.city_bind(d);
        DropDownList2.DataTextField = "city_name";
        DropDownList2.DataValueField = "city_id";

        DropDownList2.DataBind();

    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {

        dl.Username = txt_use.Text;
        dl.password = txt_password.Text;

        // Index 5 is the own-question entry: the question text then comes from TxtOwnQuestion
        // rather than the list, matching dl_sq_SelectedIndexChanged.
        if (dl_sq.SelectedIndex == 5)
        {
            dl.sel_qe = TxtOwnQuestion.Text;
        }
        else
        {
            // ListItem.ToString() returns the item's text, not its value.
            dl.sel_qe = dl_sq.SelectedItem.ToString();
        }
        dl.sel_ans = txt_ans.Text;

        dl.firstname = txt_fname.Text;
        dl.middlename = txt_mname.Text;
        dl.last_name = txt_lname.Text;
        dl.birth_date = txt_dob.Text;
        getmalefemale();
        dl.mobileno = txt_mobile.Text;
        // Country, state and city are stored by their displayed names, not by their ids.
        dl.country = dl_country.SelectedItem.ToString();
        dl.state1 = DropDownList1.SelectedItem.ToString();
        dl.city = DropDownList2.SelectedItem.ToString();
        dl.email_id = txt_emailid.Text;

        dl.Insertdata(dl);

        Response.Redirect("master1.aspx");


    }

    public void getmalefemale()
    {

        // When neither button is checked, the else branch records RadioButton2's text.
        if (RadioButton1.Checked == true)
        {
            dl.gender = RadioButton1.Text;
        }
        else
        {
            dl.gender = RadioButton2.Text;
        }

    }
    protected void dl_country_SelectedIndexChanged1(object sender, EventArgs e)
    {
        // The city selection is cleared before the state list is rebound for the new country.
        DropDownList2.SelectedIndex = -1;
        showstate();
        // The placeholder is re-added after each rebind so it heads the new state list.
        DropDownList1.Items.Insert(0, "---Select---");
    }
    protected void DropDownList1_SelectedIndexChanged1(object sender, EventArgs e)
    {
        showcity();
        DropDownList2.Items.Insert(0, "---Select---");
    }
    protected void txt_use_TextChanged(object sender, EventArgs e)
    {
        // This connection is local, opened and closed within this handler, and separate from the
        // field con.
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["cn"]);
        con.Open();
        SqlCommand cmd = new SqlCommand("select Username from  Usertbl where Username=@Username ", con);
        cmd.Parameters.AddWithValue("@Username", txt_use.Text);
        SqlDataReader dr = cmd.ExecuteReader();
        // A returned row means the name is taken, so the label shows it and Image3 stays hidden.
        // No row shows Image3 and moves focus to the password box.
        if (dr.Read())
        {
            Image3.Visible = false;
            Label5.Text = "User Name Is Allready Exist :- " + dr["Username"];
        }
        else
        {
            Image3.Visible = true;
            Label5.Text = "";
            txt_password.Focus();
        }
        con.Close();
    }
    protected void dl_sq_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (dl_sq.SelectedIndex == 5)
        {
            Label3.Visible = true;
            TxtOwnQuestion.Visible = true;
            // Hiding dl_sq together with Label4 leaves TxtOwnQuestion as the only question input;
            // the else branch restores the list.
            dl_sq.Visible = false;
            Label4.Visible = false;
        }
        else
        {
            Label4.Visible = true;
            dl_sq.Visible = true;
            Label3.Visible = false;
            TxtOwnQuestion.Visible = false;
        }
    }
}
