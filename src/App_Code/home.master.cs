/*
 * Master page for signed-in users. On each load it redirects requests with no referrer to
 * mainrunpage.aspx and requests with no "uid" session value to the session-expired form, then
 * shows the user name in Label1. LinkButton8 logs out by abandoning the session, and Button1
 * stores the entered number as "prno" for ticket1.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public class admin_side_webform_home_MasterPage : System.Web.UI.MasterPage
{
    protected Label Label1;
    protected LinkButton LinkButton1;
    protected LinkButton LinkButton2;
    protected LinkButton LinkButton6;
    protected LinkButton LinkButton7;
    protected LinkButton LinkButton3;
    protected LinkButton LinkButton8;
    protected LinkButton LinkButton9;
    protected LinkButton LinkButton10;
    protected LinkButton LinkButton11;
    protected LinkButton LinkButton12;
    protected LinkButton LinkButton13;
    protected LinkButton LinkButton14;
    protected TextBox TextBox1;
    protected Button Button1;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        string str = "";

        if (Request.UrlReferrer != null)
        {
            str = Request.UrlReferrer.Segments[Request.UrlReferrer.Segments.Length - 1];

        }
        if (str == "")
        {
            Response.Redirect("mainrunpage.aspx");
        }
        if (Session["uid"] == null)
        {

            // The true argument ends the response at once, so Label1 is set only for requests that
            // have a session.
            Response.Redirect("Session_Expire_Form.aspx", true);
            return;
        }

        Label1.Text = Session["uid"].ToString();
    }
    protected void LinkButton8_Click(object sender, EventArgs e)
    {
        // Abandon drops "uid", so later loads of pages using this master fail the session check.
        Session.Abandon();
        Response.Redirect("mainrunpage.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // ticket1.aspx uses this value as the prno query parameter; an empty box still redirects,
        // carrying an empty string.
        Session["prno"] = TextBox1.Text;
        Response.Redirect("ticket1.aspx");
    }
}
