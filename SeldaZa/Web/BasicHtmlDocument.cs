using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace SeldaZa.Web
{
    /// <summary>
    /// A small read-only view of an HTML page, for picking values out of downloaded pages. The
    /// parsing is done by HtmlAgilityPack.
    /// </summary>
    public class BasicHtmlDocument
    {
        private string text;
        private HtmlDocument document = new HtmlDocument();

        /// <summary>The page source; setting it parses the page.</summary>
        public string Text
        {
            get => this.text;
            set
            {
                HtmlDocument parsed = new HtmlDocument();
                parsed.LoadHtml(value ?? "");
                this.document = parsed;
                this.text = value;
            }
        }

        /// <summary>Every element of the page in document order.</summary>
        public IEnumerable<BasicHtmlElement> All => this.document.DocumentNode.Descendants()
            .Where(k => k.NodeType == HtmlNodeType.Element)
            .Select(k => new BasicHtmlElement(k));

        /// <summary>The element with this id, or null.</summary>
        public BasicHtmlElement GetElementById(string id)
        {
            HtmlNode node = this.document.GetElementbyId(id);
            return node != null ? new BasicHtmlElement(node) : null;
        }
    }
}
