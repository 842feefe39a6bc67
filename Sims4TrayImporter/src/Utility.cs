/*
 * Helpers for LinkLabel text with an inline link marker, and for reading resources embedded in
 * this assembly. FormatLink turns a format string containing <a>…</a> into plain label text plus a
 * link area over the marked span. The resource helpers build names from the namespace and a dotted
 * folder path.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sims4.Common;

namespace Sims4TrayImporter
{
    static class Utility
    {
        public static void UpdateLink(LinkLabel linkLabel, string text)
        {
            linkLabel.Links.Clear();
            linkLabel.Text = text;
            linkLabel.LinkArea = new LinkArea(0, text.Length);
            linkLabel.UseCompatibleTextRendering = false;
        }

        public static void FormatLink(LinkLabel linkLabel, string format, string text = null, bool dolayout = false)
        {
            // With dolayout, the label, its parent and its grandparent are suspended together and
            // resumed in reverse order, so the text change causes one relayout.
            if (dolayout)
            {
                if (linkLabel.Parent != null)
                {
                    if (linkLabel.Parent.Parent != null)
                        linkLabel.Parent.Parent.SuspendLayout();
                    linkLabel.Parent.SuspendLayout();
                }
                linkLabel.SuspendLayout();
            }
            try
            {
                // Bold tags are dropped and {0} receives text. start is taken before <a> is
                // removed and end after it, so both are positions in the final text. For "Open {0}
                // <a>here</a>" with text x, t becomes "Open x here", with start 7 and end 11,
                // giving a link over 4 characters.
                format = format.Replace("<b>", "").Replace("</b>", "");
                var t = string.Format(format, text ?? string.Empty);
                int start = t.IndexOf("<a>");
                t = t.Replace("<a>", "");
                int end = t.LastIndexOf("</a>");
                t = t.Replace("</a>", "");
                linkLabel.Text = t;
                if (end < 0)
                    end = t.Length;
                end = Math.Min(end, t.Length);
                // Without <a>, the links are cleared, and the whole text becomes a link only when
                // formatting left it unchanged; a missing </a> extends the link to the end of the
                // text.
                if (start < 0)
                {
                    linkLabel.Links.Clear();
                    if (t == format)
                        UpdateLink(linkLabel, t);
                }
                else if (linkLabel.LinkArea.Start != start || linkLabel.LinkArea.Length != end - start)
                {
                    linkLabel.Links.Clear();
                    linkLabel.LinkArea = new LinkArea(start, end - start);
                }
            }
            catch { }

            // Layout resumes outside the try, so a format error still releases the suspended
            // controls.
            if (dolayout)
            {
                linkLabel.ResumeLayout(true);
                if (linkLabel.Parent != null)
                {
                    linkLabel.Parent.ResumeLayout(true);
                    if (linkLabel.Parent.Parent != null)
                        linkLabel.Parent.Parent.ResumeLayout(true);
                }
            }
        }


        public static Stream GetManifestResource(string path, string resourceName)
        {
            return GetManifestResources(path, resourceName).FirstOrDefault();
        }

        public static Stream[] GetManifestResources(string path, params string[] resourceNames)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string ns = typeof(Utility).Namespace;
                if (resourceNames != null && resourceNames.Length > 0)
                {
                    int count = 0;
                    Stream[] res = new Stream[resourceNames.Length];
                    for (int i = 0; i < resourceNames.Length; i++)
                    {
                        // Exact names are tried first; for example, path Images and name a.png
                        // give Sims4TrayImporter.Images.a.png.
                        res[i] = assembly.GetManifestResourceStream(ns + "." + path + "." + resourceNames[i]);
                        if (res[i] != null)
                            count++;
                    }

                    // The manifest names are searched again, ignoring case, only when some exact
                    // lookup failed.
                    if (count != resourceNames.Length)
                    {
                        var names = assembly.GetManifestResourceNames();
                        for (int i = 0; i < resourceNames.Length; i++)
                        {
                            if (res[i] == null)
                            {
                                var name = names.FirstOrDefault(k => k.Equals(ns + "." + path + "." + resourceNames[i], StringComparison.InvariantCultureIgnoreCase));
                                if (name != null && (name != resourceNames[i]))
                                    res[i] = assembly.GetManifestResourceStream(name);
                            }
                        }
                    }
                    // The result follows the request order, with null for any resource not found;
                    // no names or an exception give an empty array.
                    return res;
                }
            }
            catch { }
            return new Stream[] { };
        }
    }
}
