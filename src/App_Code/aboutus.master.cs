/*
 * Master page for the about-us screen that declares its images, two link buttons and form, with an
 * empty Page_Load.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class client_side_webform_aboutus : System.Web.UI.MasterPage
{
    protected Image Image1;
    protected LinkButton LinkButton3;
    protected LinkButton LinkButton4;
    protected Image Image2;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
