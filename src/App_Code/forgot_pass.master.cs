/*
 * Two-step password recovery master page. Button1 looks up the entered username in Usertbl and, if
 * it is found, shows the stored security question in Label1 and reveals the answer box and
 * Button2. Button2 runs the same query again and compares the typed answer with the stored one. On
 * a match it shows the stored password; otherwise it shows an error and Button4. Page_Load hides
 * the step-two controls on every request, so each click rebuilds what is visible, and any
 * exception message is written to the response.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class admin_side_webform_forgot_pass : System.Web.UI.MasterPage
{
    AppSettingsReader asr = new AppSettingsReader();
    /// <summary>
    /// Both click handlers replace this with a connection built from the same "cn" setting, read
    /// through asr.
    /// </summary>
    SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["cn"]);
    string conn;
    string user;

    protected Image Image1;
    protected LinkButton LinkButton3;
    protected LinkButton LinkButton4;
    protected Image Image2;
    protected TextBox TextBox1;
    protected Button Button1;
    protected Label Label1;
    protected Label l1;
    protected TextBox TextBox2;
    protected Label Label3;
    protected Button Button2;
    protected Label Label2;
    protected Button Button3;
    protected Button Button4;
    protected HtmlForm form1;


    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on postbacks too, so the step-two controls are hidden before each click
        // handler decides which ones to show again.
        Label1.Visible = false;
        l1.Visible = false;
        TextBox2.Visible = false;
        Button2.Visible = false;
        Button3.Visible = false;
        Button4.Visible = false;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {

            conn = (string)asr.GetValue("cn", typeof(string));
            con = new SqlConnection(conn);
            con.Open();

            string str = "SELECT sel_qe,sel_ans,password FROM Usertbl WHERE Username=@Username";

            SqlCommand cmd = new SqlCommand(str, con);
            cmd.Parameters.AddWithValue("@Username", TextBox1.Text);
            SqlDataReader dr = cmd.ExecuteReader();
            user = TextBox1.Text;
            // The step-two controls are shown first, then hidden again in the blank-name and
            // not-found branches below.
            Label1.Visible = true;
            l1.Visible = true;
            TextBox2.Visible = true;
            Button2.Visible = true;

            // The blank check comes after the query has executed; with an empty username the
            // reader is never read.
            if (TextBox1.Text == "")
            {
                Label1.Text = "Please Enter Your userName ";
                l1.Visible = false;
                TextBox2.Visible = false;
                Button2.Visible = false;
            }
            else if (dr.Read())
            {
                // dr[0] is the sel_qe column, the security question saved at registration.
                Label1.Text = Convert.ToString(dr[0]);
                Label2.Visible = false;
                Label1.Visible = true;
            }

            else
            {
                Label1.Text = "The userName you have provided does not exist";
                l1.Visible = false;
                TextBox2.Visible = false;
                Button2.Visible = false;
                Label2.Visible = false;
            }
            con.Close();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            conn = (string)asr.GetValue("cn", typeof(string));
            con = new SqlConnection(conn);
            con.Open();
            string str = "SELECT sel_qe,sel_ans,password FROM Usertbl WHERE Username=@Username";

            SqlCommand cmd = new SqlCommand(str, con);
            cmd.Parameters.AddWithValue("@Username", TextBox1.Text);
            SqlDataReader dr = cmd.ExecuteReader();
            // When no row matches, Read returns false and the dr[1] access throws. The catch then
            // writes that message to the response.
            dr.Read();

            // dr[1] is sel_ans. String.Equals compares exactly and is case-sensitive, so "Paris"
            // and "paris" do not match.
            if (TextBox2.Text.Equals(Convert.ToString(dr[1])))
            {
                Label2.Visible = true;
                // dr[2] is the stored password column.
                Label2.Text = "Your password is :  " + Convert.ToString(dr[2]);
                Button3.Visible = true;
            }
            else
            {
                Label2.Text = "Your answer is wrong";
                Label2.Visible = true;
                Button4.Visible = true;
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            // This runs after either branch and after an exception, closing the connection opened
            // in this handler.
            con.Close();
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Button3 is shown only after a correct answer; it returns the user to the main page.
        Response.Redirect("mainrunpage.aspx");
    }
}
