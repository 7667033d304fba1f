/*
 * Ticket page for signed-in users. On every load it queries prn_detail for the rows whose prno
 * matches the "prno" session value and binds them to DataList1. ImageButton1 renders that DataList
 * to HTML, converts it with iTextSharp's HTMLWorker into an A2 PDF, and sends the PDF as the
 * UserDetails.pdf download.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using iTextSharp.text.pdf;
using System.Web.UI.WebControls;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text;
using System.IO;
using System.Web;

public class client_side_webform_ticket1 : System.Web.UI.Page
{
    protected ImageButton ImageButton1;
    protected DataList DataList1;
    protected HtmlForm form1;

    SqlCommand cmd;
    SqlConnection con;
    DataSet ds;
    SqlDataAdapter da;
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no "uid" the request goes to Timeout.aspx; true ends the response, so the query
        // below never runs without a session.
        if (Session["uid"] == null)
        {
            Response.Redirect("Timeout.aspx", true);
            return;
        }

        con = new SqlConnection(ConfigurationManager.AppSettings["cn"]);
        cmd = new SqlCommand("select * from prn_detail where prno=@prno ", con);
        // Session["prno"] is set by the home master page's Button1; if that value is missing,
        // ToString throws.
        cmd.Parameters.AddWithValue("@prno", Session["prno"].ToString());
        da = new SqlDataAdapter(cmd);
        ds = new DataSet();
        da.Fill(ds);
        DataList1.DataSource = ds;
        DataList1.DataBind();
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Response.ContentType = "application/pdf";
        Response.AddHeader("content-disposition", "attachment;filename=UserDetails.pdf");
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        StringWriter sw = new StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(sw);
        DataList1.DataBind();
        DataList1.RenderControl(hw);
        StringReader sr = new StringReader(sw.ToString());

        // Margins are in points: 400 on the left and right, 100 at the top and bottom.
        Document pdfDoc = new Document(PageSize.A2, 400f, 400f, 100f, 100f);
        HTMLWorker htmlparser = new HTMLWorker(pdfDoc);
        // The writer is attached before Open so the parsed content is written straight into the
        // response stream.
        PdfWriter.GetInstance(pdfDoc, Response.OutputStream);

        pdfDoc.Open();
        htmlparser.Parse(sr);
        pdfDoc.Close();
        Response.Write(pdfDoc);
        Response.End();
    }
}
