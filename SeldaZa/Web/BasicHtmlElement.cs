using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace SeldaZa.Web
{
    /// <summary>
    /// One node of a BasicHtmlDocument. Children, ChildCount, FirstChild and NextSibling see the
    /// child elements and the text between them (TagName "#text"); whitespace-only text and
    /// comments are left out. Tag names are lower case, as written in HTML.
    /// </summary>
    public class BasicHtmlElement
    {
        private static readonly Regex whitespace = new Regex(@"\s+", RegexOptions.Compiled);
        private readonly HtmlNode node;

        internal BasicHtmlElement(HtmlNode node)
        {
            this.node = node;
        }

        public string TagName => this.node.NodeType == HtmlNodeType.Text ? "#text" : this.node.Name;

        public string Id => this.GetAttribute("id");

        /// <summary>The style attribute, or null.</summary>
        public string Style => this.GetAttribute("style");

        /// <summary>The classes of the class attribute; empty when there is none.</summary>
        public string[] ClassList => (this.GetAttribute("class") ?? "").Split(new[] { ' ', '\t', '\r', '\n', '\f' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// The text inside, with entities decoded and runs of whitespace made one space, trimmed.
        /// Script and style content is returned as it is.
        /// </summary>
        public string InnerText
        {
            get
            {
                if (this.node.Name == "script" || this.node.Name == "style")
                {
                    return this.node.InnerHtml;
                }
                return whitespace.Replace(WebUtility.HtmlDecode(this.node.InnerText ?? ""), " ").Trim();
            }
        }

        /// <summary>The parent element; null at the top of the page or of a clone.</summary>
        public BasicHtmlElement Parent => this.node.ParentNode != null && this.node.ParentNode.NodeType == HtmlNodeType.Element
            ? new BasicHtmlElement(this.node.ParentNode)
            : null;

        public BasicHtmlElement[] Children => this.node.ChildNodes.Where(IsVisible).Select(k => new BasicHtmlElement(k)).ToArray();

        public int ChildCount => this.node.ChildNodes.Count(IsVisible);

        public BasicHtmlElement FirstChild => this.Children.FirstOrDefault();

        public BasicHtmlElement NextSibling
        {
            get
            {
                for (HtmlNode next = this.node.NextSibling; next != null; next = next.NextSibling)
                {
                    if (IsVisible(next))
                    {
                        return new BasicHtmlElement(next);
                    }
                }
                return null;
            }
        }

        /// <summary>The attribute's value with entities decoded, or null when it is absent.</summary>
        public string GetAttribute(string name)
        {
            if (this.node.NodeType != HtmlNodeType.Element)
            {
                return null;
            }
            HtmlAttribute attribute = this.node.Attributes[name];
            return attribute != null ? WebUtility.HtmlDecode(attribute.Value) : null;
        }

        /// <summary>Child elements (all descendants with deep) having the class className.</summary>
        public BasicHtmlElement[] GetElementsByClassName(string className, bool deep = false)
        {
            return this.Elements(deep).Where(k => new BasicHtmlElement(k).ClassList.Contains(className))
                .Select(k => new BasicHtmlElement(k)).ToArray();
        }

        /// <summary>Child elements (all descendants with deep) with this tag name, in any case.</summary>
        public BasicHtmlElement[] GetElementsByTagName(string tagName, bool deep = false)
        {
            return this.Elements(deep).Where(k => string.Equals(k.Name, tagName, StringComparison.OrdinalIgnoreCase))
                .Select(k => new BasicHtmlElement(k)).ToArray();
        }

        /// <summary>Takes this element out of the page.</summary>
        public void Remove()
        {
            this.node.Remove();
        }

        /// <summary>A deep copy, outside the page, that can be changed without changing it.</summary>
        public BasicHtmlElement Clone()
        {
            return new BasicHtmlElement(this.node.CloneNode(true));
        }

        private System.Collections.Generic.IEnumerable<HtmlNode> Elements(bool deep)
        {
            return (deep ? this.node.Descendants() : this.node.ChildNodes).Where(k => k.NodeType == HtmlNodeType.Element);
        }

        private static bool IsVisible(HtmlNode node)
        {
            return node.NodeType == HtmlNodeType.Element
                || (node.NodeType == HtmlNodeType.Text && !string.IsNullOrWhiteSpace(WebUtility.HtmlDecode(node.InnerText)));
        }
    }
}
