/*
 * Login master page. ImageButton1 checks the entered username and password against Usertbl with a
 * parameterized query; on a match it stores "uid" in session and goes to hompage_run_master.aspx.
 * If there is no match, the same entries are compared with the admin_user and admin_password app
 * settings, and a match there sets "kuid" and leads to homepage.aspx. LinkButton3 and LinkButton4
 * redirect to the about and contact pages.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class admin_side_webform_Mainmasterpage : System.Web.UI.MasterPage
{
    protected Image Image1;
    protected LinkButton LinkButton3;
    protected LinkButton LinkButton4;
    protected Image Image2;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected Label Label1;
    protected ImageButton ImageButton1;
    protected LinkButton LinkButton1;
    protected LinkButton LinkButton2;
    protected Image Image3;
    protected HtmlForm form1;

    SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["cn"]);

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        SqlCommand cmd = new SqlCommand("select * from Usertbl where Username=@UID and password=@PASS1", con);
        cmd.Parameters.AddWithValue("@UID", TextBox1.Text);
        cmd.Parameters.AddWithValue("@PASS1", TextBox2.Text);
        con.Open();
        SqlDataReader d = cmd.ExecuteReader();
        // The blank check runs only after the query has executed. If both boxes are empty, the
        // prompt is shown and the reader is never read; if only one box is empty, control falls
        // through to d.Read().
        if (TextBox1.Text == "" & TextBox2.Text == "")
        {
            Label1.Text = "Please enter Your userName and Password";
            TextBox1.Focus();
        }
        else if (d.Read())
        {
            Session["uid"] = TextBox1.Text;
            // Session.Timeout is in minutes, so this session lapses after one minute without a
            // request.
            Session.Timeout = 1;
            // The connection is closed before the redirect because Response.Redirect ends the
            // response, so the Close below would not run.
            con.Close();
            Response.Redirect("hompage_run_master.aspx");
        }
        else
        {
            Label1.Text = "Invalid Username & Password";
        }
        con.Close();
        string U_Name = ConfigurationManager.AppSettings["admin_user"];
        string PWD = ConfigurationManager.AppSettings["admin_password"];
        if (TextBox1.Text == U_Name && TextBox2.Text == PWD)
        {
            Session["kuid"] = TextBox1.Text;
            Response.Redirect("homepage.aspx");
        }
    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        Response.Redirect("aboutus.aspx");
    }
    protected void LinkButton4_Click(object sender, EventArgs e)
    {
        Response.Redirect("contactus.aspx");
    }
}
