// Stand-in for AjaxControlToolkit's CalendarExtender: gives its target text box the browser's date picker.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            // This uses the browser's date input, unlike the toolkit, which adds its own script
            // popup calendar.
            TextBox box = (TextBox)NamingContainer.FindControl(TargetControlID);
            box.TextMode = TextBoxMode.Date;
            box.Attributes["type"] = "date";
            box.Attributes["value"] = box.Text;
            base.OnPreRender(e);
        }
    }
}
