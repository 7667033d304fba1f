/*
 * Master page for the pages reached after the admin login. On each load it sends visitors with no
 * referring page to mainrunpage.aspx and sends those with no "kuid" session value to the
 * session-expired form. Otherwise it shows that value in label l1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class home_MasterP : System.Web.UI.MasterPage
{
    protected Label l1;
    protected HyperLink add_remove_train;
    protected HyperLink add_remove_user;
    protected HyperLink cancell_ticket;
    protected LinkButton LinkButton1;
    protected LinkButton LinkButton2;
    protected LinkButton LinkButton3;
    protected HyperLink logout;
    protected Image Image2;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlForm form1;

    static OleDbConnection con;
    static OleDbCommand cmd;
    static OleDbDataReader dr;

    protected void Page_Load(object sender, EventArgs e)
    {
        string str = "";

        // Only the referrer's last path segment is taken, and only to check that it is not empty.
        // With no referrer, str stays empty and the next test redirects.
        if (Request.UrlReferrer != null)
        {
            str = Request.UrlReferrer.Segments[Request.UrlReferrer.Segments.Length - 1];

        }
        if (str == "")
        {
            Response.Redirect("mainrunpage.aspx");
        }
        if (Session["kuid"] == null)
        {
            Response.Redirect("Session_Expire_Form.aspx");
        }

        // This line is reached only when both checks pass, because Response.Redirect(string) ends
        // the response. "kuid" is set by the login master page when the configured admin_user and
        // admin_password match.
        l1.Text = Session["kuid"].ToString();
    }
    public void showdata()
    {

    }

}
