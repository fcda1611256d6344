/*
 * Serves an OpenSearch description document built on each request from the host of the incoming
 * URL. ProcessRequest writes XML naming four URL templates: an HTML results page, plus RSS,
 * JSON-suggestion and XML-suggestion feeds that all come from one search handler and differ only
 * by the searchmode query value.
 */
using System;
using System.Web;
using System.Xml.Linq;
using System.Text;
using System.Xml;

namespace TV4Home.WebInterface.UI
{
    public class GetTVProgramsSearchDescription : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string itemsurl = context.Request.Url.GetLeftPart(UriPartial.Authority)
                + VirtualPathUtility.ToAbsolute("~/SearchTVPrograms.ashx");
            string webuiurl = context.Request.Url.GetLeftPart(UriPartial.Authority)
                + VirtualPathUtility.ToAbsolute("~/TVGuide.aspx");

            context.Response.Clear();
            context.Response.ContentType = "application/opensearchdescription+xml";

            // The writer targets the response stream directly in UTF-8, matching the declared
            // InputEncoding.
            XmlTextWriter xtw = new XmlTextWriter(context.Response.OutputStream, Encoding.UTF8);

            XDocument doc = new XDocument(new XElement("OpenSearchDescription",
                new XAttribute("version", "2.0"),
                new XAttribute("xmlns", "http://a9.com/-/spec/opensearch/1.1/"),
                new XElement("ShortName", Properties.Resources.GetTVProgramsSearchDescription_ShortName),
                new XElement("Description", Properties.Resources.GetTVProgramsSearchDescription_Description),
                new XElement("InputEncoding", "UTF-8"),
                new XElement("Url",
                        new XAttribute("type", "text/html"),
                        new XAttribute("template", webuiurl + "?searchTerm={searchTerms}"),
                        new XAttribute("method", "GET")),
                new XElement("Url",
                        new XAttribute("type", "application/rss+xml"),
                        new XAttribute("template", itemsurl + "?term={searchTerms}"),
                        new XAttribute("method", "GET")),
                new XElement("Url",
                        new XAttribute("type", "application/x-suggestions+json"),
                        new XAttribute("template", itemsurl + "?term={searchTerms}&searchmode=1"),
                        new XAttribute("method", "GET")),
                new XElement("Url",
                        new XAttribute("type", "application/x-suggestions+xml"),
                        new XAttribute("template", itemsurl + "?term={searchTerms}&searchmode=2"),
                        new XAttribute("method", "GET"))));

            doc.Save(xtw);

            // Flushing before Close ensures the buffered XML reaches the output stream before
            // Response.End stops the request.
            xtw.Flush();
            xtw.Close();

            context.Response.End();
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for every request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
