// Stand-in for iTextSharp 5's HTMLWorker: hands on to the HtmlWorker of iTextSharp.LGPLv2.Core.
using System.IO;

namespace iTextSharp.text.html.simpleparser
{
    public class HTMLWorker
    {
        HtmlWorker worker;

        public HTMLWorker(Document document)
        {
            worker = new HtmlWorker(document);
        }

        public void Parse(TextReader reader)
        {
            worker.Parse(reader);
        }
    }
}
