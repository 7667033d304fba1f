/*
 * Master page for the session-expired screen; its only action sends the user back to
 * mainrunpage.aspx when Button1 is clicked.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class client_side_webform_Session : System.Web.UI.MasterPage
{
    protected Image Image1;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Response.Redirect("mainrunpage.aspx");
    }
}
