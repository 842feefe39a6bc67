/*
 * Fetches a community downloads page, scrapes the items of its carousel into WebElement records,
 * and renders them as a self-contained HTML page of tiles that a host reads through DocumentText.
 * LoadDocument starts the asynchronous LoadPage. LoadPage first tries an XML cache file younger
 * than an hour; otherwise it downloads and parses the page, then caches the parsed items. On a
 * connection failure it falls back to the cache regardless of age. Every success ends in
 * ParseDocumentCore, which builds the HTML and raises DocumentLoaded, while failures raise
 * DocumentCancelled. HasJob, IsDocumentLoaded and the static lastCacheLoad timestamp are the state
 * these calls share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using SeldaZa.Text;
using SeldaZa.Web;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter
{
    /// <summary>
    /// Implements IUpdateLocale so that a language change can rebuild the page text from cached
    /// items with the new localized strings.
    /// </summary>
    class WebLoader : Sims4TrayImporter.Controls.IUpdateLocale
    {
        /// <summary>
        /// Base address of the last download. ParseDocument_V4 prefixes it to relative thumbnail
        /// paths, so it must be set before parsing starts.
        /// </summary>
        private string root_url;
        /// <summary>
        /// Colour passed to BuildHtml, which turns it into a #rrggbb string through ColorToWeb.
        /// </summary>
        Color bgColor = Color.White;

        public bool AppStarted { get; set; } = false;
        public Color BackgroundColor { get => bgColor; set => bgColor = value; }
        [Obsolete]
        public Sims4TrayImporter.Controls.ContentListViewMode ViewMode { get; set; }

        /// <summary>
        /// The finished HTML. It is set just before DocumentLoaded is raised and is left as it was
        /// when a load is cancelled.
        /// </summary>
        public string DocumentText { get; private set; }
        /// <summary>
        /// True from LoadDocument until DocumentLoaded or DocumentCancelled has been raised. While
        /// it is true, new LoadDocument calls are ignored.
        /// </summary>
        public bool HasJob { get; private set; }
        /// <summary>
        /// Set when DocumentLoaded is raised and cleared on cancellation. UpdateLocale only
        /// rebuilds while it is set.
        /// </summary>
        public bool IsDocumentLoaded { get; private set; }
        /// <summary>
        /// Outcome of the last network attempt: None after a parsed download, otherwise Offline,
        /// ConnectionFailure or DocumentError. A cache hit at the start of LoadPage leaves it
        /// unchanged.
        /// </summary>
        public WebLoaderStatus Status { get; private set; }

        /// <summary>
        /// Entry point for a load. It returns at LoadPage's first await, so results arrive only
        /// through the DocumentLoaded and DocumentCancelled events. When a fresh cache exists,
        /// DocumentLoaded is raised before this method returns.
        /// </summary>
        public void LoadDocument(string root_url, string filename)
        {
            // Duplicate requests are dropped rather than queued. The flag is cleared in
            // OnDocumentLoaded and OnDocumentCancelled after their handlers have run.
            if (HasJob) return;
            HasJob = true;
            IsDocumentLoaded = false;
            LoadPage(root_url, filename);
        }

        /// <summary>
        /// Folder under the common application data path that holds the cache file; SaveToCache
        /// creates it on first use.
        /// </summary>
        private string WebCachePath => System.IO.Path.Combine(ApplicationHelper.CommonAppDataPath, "web_cache");
        private string WebCacheFile => System.IO.Path.Combine(WebCachePath, "recentitems.cache");
        /// <summary>
        /// Static, so every WebLoader shares one cache age. It stays null until the cache file's
        /// write time is read or a save succeeds.
        /// </summary>
        private static DateTime? lastCacheLoad;

        /// <summary>
        /// Download and parse pipeline. Because it is async void, no exception reaches the caller.
        /// Each failure is mapped to Status and ends in DocumentCancelled unless the cache can
        /// stand in.
        /// </summary>
        private async void LoadPage(string root_url, string filename)
        {
            // Stays false unless a download was parsed or a cache fallback succeeded. It decides
            // whether DocumentCancelled is raised at the end.
            bool success = false;
            // A cache written less than 60 minutes ago is shown directly. ParseDocumentCore has
            // already raised DocumentLoaded by then, so the network is not touched.
            if (TryParseFromCache())
            {
                return;
            }
            // -1 is used only as a marker that the old protocol was never read, so the finally
            // block knows whether to restore it.
            SecurityProtocolType oldSecurity = (SecurityProtocolType)(-1);
            try
            {
                // Removing before adding keeps the callback from being attached twice if an
                // earlier load left it in place.
                ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
                oldSecurity = ServicePointManager.SecurityProtocol;
                this.root_url = root_url;
                ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
                // ServicePointManager settings are process-wide. For the duration of the download,
                // every request in the process uses TLS 1.2 and this validator; the finally block
                // puts the protocol back and detaches the callback.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string document_text;
                // The WebClient is disposed right after the download, before any parsing.
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.UserAgent] = "Googlebot/2.1 (+http://www.googlebot.com/bot.html)";
                    // Sets the encoding WebClient uses to turn the downloaded bytes into text.
                    client.Encoding = Encoding.UTF8;
                    // Joins root and file name with exactly one slash. Trailing slashes or
                    // backslashes of root_url and leading ones of filename are trimmed, so "base/"
                    // and "/page" give "base/page". A blank filename downloads root_url itself.
                    if (!String.IsNullOrWhiteSpace(filename)) document_text = await client.DownloadStringTaskAsync(root_url.TrimEnd('/', '\\') + "/" + filename.TrimStart('/', '\\'));
                    else document_text = await client.DownloadStringTaskAsync(root_url);
                }
                // Parsing runs inside the try, so an exception thrown while reading a page whose
                // layout does not match lands in the general catch and sets DocumentError.
                TryParseDocument(document_text);
                success = true;
                this.Status = WebLoaderStatus.None;
            }
            catch (WebException wex)
            {
                // Name-resolution failures are reported as Offline with no cache fallback. Every
                // other WebException status, such as a timeout or an HTTP error, reports
                // ConnectionFailure and shows cached items of any age.
                switch (wex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                    case WebExceptionStatus.ProxyNameResolutionFailure: { this.Status = WebLoaderStatus.Offline; break; }
                    default:
                        {
                            this.Status = WebLoaderStatus.ConnectionFailure;
                            // skipCheck bypasses the 60-minute limit, so an older cache still
                            // fills the page. A successful fallback sets success, which prevents
                            // DocumentCancelled.
                            success = TryParseFromCache(true);
                            break;
                        }
                }
            }
            catch { this.Status = WebLoaderStatus.DocumentError; }
            finally
            {
                // Restoring is wrapped separately so that a failure here cannot replace the
                // outcome already recorded in success and Status.
                try
                {
                    ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
                    // Restores the protocol only if it was captured at the start of the try.
                    if (oldSecurity != (SecurityProtocolType)(-1)) ServicePointManager.SecurityProtocol = oldSecurity;
                }
                catch { }
            }
            // Reached after a download that failed without a usable cache. Cache hits return
            // earlier, and successful parses have already raised DocumentLoaded.
            if (!success) OnDocumentCancelled(EventArgs.Empty);
        }

        /// <summary>
        /// Installed as the process-wide server certificate callback during the download. A
        /// certificate is accepted only when SslPolicyErrors reports no error at all, so a name
        /// mismatch or chain error makes the request fail with a WebException.
        /// </summary>
        private bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None) return true;
            return false;
        }

        /// <summary>
        /// Wraps the downloaded text in a BasicHtmlDocument and hands it to ParseDocument_V4, the
        /// only parser called.
        /// </summary>
        private void TryParseDocument(string documentText)
        {
            var doc = new BasicHtmlDocument();
            doc.Text = documentText;
            ParseDocument_V4(doc);
        }

        /// <summary>
        /// Walks the page layout: the element with id ipsLayout_mainArea, its second ipsBox, and
        /// inside that the first cDownloadsCarousel. Each LI of the carousel becomes one
        /// WebElement. The list is rendered through ParseDocumentCore, which raises DocumentLoaded,
        /// and only then written to the cache. A missing container throws out of this method, while
        /// a broken single item is skipped by its own catch.
        /// </summary>
        private void ParseDocument_V4(BasicHtmlDocument document)
        {
            // Skip(1) takes the second ipsBox. FirstOrDefault gives null when there are fewer than
            // two, and the next line then throws.
            var mainSectionBox = document.GetElementById("ipsLayout_mainArea").GetElementsByClassName("ipsBox", false)
                .Skip(1).FirstOrDefault();
            var titleSection = mainSectionBox.GetElementsByClassName("ipsType_sectionTitle", true).FirstOrDefault();
            var domCarousel = mainSectionBox.GetElementsByClassName("cDownloadsCarousel", true).FirstOrDefault();
            var title = titleSection.InnerText;

            // A one-element array lets the loop below handle several containers. level counts the
            // containers, so with this single carousel every item gets level 0.
            var domArray = new[] { domCarousel };

            int totalItems = 0;
            List<WebElement> items = new List<WebElement>(10);
            int level = 0;
            foreach (var itemArch in domArray)
            {
                var dom = itemArch.GetElementsByTagName("LI");
                totalItems += dom.Length;
                foreach (var item in dom)
                {
                    // A missing child, such as no link, no info block or fewer than two P
                    // elements, throws in here, and the catch skips just this LI.
                    try
                    {
                        var entry = item.GetElementsByTagName("A").FirstOrDefault();
                        // The thumbnail is an IMG or, failing that, a SPAN carrying the image
                        // address in a data attribute. Both are looked for inside the item's first
                        // link.
                        var thumb__ = entry.GetElementsByTagName("IMG", true).FirstOrDefault() ?? entry.GetElementsByTagName("SPAN", true).FirstOrDefault();
                        var details__ = item.GetElementsByClassName("cDownloadsCarouselItem_info").FirstOrDefault();
                        var print_name__ = details__.GetElementsByTagName("H3").FirstOrDefault();
                        var infos__ = details__.GetElementsByTagName("P");
                        var creator__ = infos__.FirstOrDefault();
                        // ElementAt(1) throws when the info block has only one P, which drops the
                        // item through the catch.
                        var extra__ = infos__.ElementAt(1);

                        // The filter below tests diacritic-normalized text while the stored name
                        // keeps the original. A null InnerText is treated as empty.
                        string filename = StringTools.NormalizeDiacritics(print_name__.InnerText ?? "");
                        // Skips entries whose title contains both "Logos" and "Artworks", or any
                        // of the four "icones/icônes du/de jeu" spellings, all compared
                        // case-insensitively.
                        if ((filename.IndexOf("Logos", StringComparison.InvariantCultureIgnoreCase) != -1 
                            && filename.IndexOf("Artworks", StringComparison.InvariantCultureIgnoreCase) != -1)
                            || (filename.IndexOf("icones du jeu", StringComparison.InvariantCultureIgnoreCase) != -1 || filename.IndexOf("icônes du jeu", StringComparison.InvariantCultureIgnoreCase) != -1
                            || filename.IndexOf("icones de jeu", StringComparison.InvariantCultureIgnoreCase) != -1 || filename.IndexOf("icônes de jeu", StringComparison.InvariantCultureIgnoreCase) != -1)) continue;

                        WebElement webElement = new WebElement();
                        webElement.name = print_name__.InnerText;
                        // Drops a leading "Par " (case-insensitive, four characters) before
                        // trimming, so "Par  X " gives "X".
                        webElement.creator = (creator__.InnerText.StartsWith("Par ", StringComparison.OrdinalIgnoreCase) ? creator__.InnerText.Remove(0, 4) : creator__.InnerText).Trim();
                        webElement.uri = entry.GetAttribute("href");
                        // For an IMG whose src ends in "/spacer.png", the address comes from
                        // data-src. Any other IMG uses src, a SPAN uses data-background-src, and
                        // no thumbnail gives null.
                        var src = thumb__ != null ? (thumb__.TagName.Equals("IMG", StringComparison.OrdinalIgnoreCase) ? (thumb__.GetAttribute("src") is var thumbimg1 && thumbimg1.EndsWith("/spacer.png") ? thumb__.GetAttribute("data-src") : thumbimg1)
                            : thumb__.TagName.Equals("SPAN", StringComparison.OrdinalIgnoreCase) ? thumb__.GetAttribute("data-background-src") : null) : null;
                        if (src != null)
                        {
                            // Only addresses without an http, https or file scheme are treated as
                            // relative to root_url; the others are stored as they are.
                            if (!src.StartsWith("http://") && !src.StartsWith("https://") && !src.StartsWith("file:///"))
                            {
                                // Builds an absolute address. root_url is URI-escaped with spaces
                                // as %20, %5C turned back into the directory separator and %2F
                                // into "/". Quotes and parentheses are percent-encoded in both
                                // parts, separators are trimmed at the join, and finally every
                                // backslash becomes "/".
                                webElement.thumb_uri = (Uri.EscapeUriString(root_url).Replace(" ", "%20").Replace("%5C", System.IO.Path.DirectorySeparatorChar.ToString()).Replace("%2F", "/")
                                    .Replace("'", "%27").Replace("(", "%28").Replace(")", "%29")
                                    .TrimEnd('/', '\\') + "/" + src.TrimStart('/', '\\')
                                    .Replace("'", "%27").Replace("(", "%28").Replace(")", "%29")
                                    .TrimEnd('/', '\\')).Replace("\\", "/");
                                webElement.thumb_uri_temp = "file:///" + System.IO.Path.Combine(Uri.EscapeUriString(ApplicationHelper.CommonAppDataPath).Replace(" ", "%20").Replace("%5C", System.IO.Path.DirectorySeparatorChar.ToString()).Replace("%2F", "/")
                                    , "web_cache", src.Split('/', '\\').LastOrDefault() ?? "").Replace("\\", "/");
                            }
                            else webElement.thumb_uri = src;
                        }
                        // Prefers the inline style of the thumbnail's parent and falls back to the
                        // image address; the month is read from whichever is used.
                        string dateString = thumb__.Parent.Style ?? src;
                        if (dateString?.Length > 0)
                        {
                            // The marker "screenshots_ok/" is searched case-sensitively. Without
                            // it, no date is set for the item.
                            var idx = dateString.IndexOf("screenshots_ok/");
                            if (idx != -1)
                            {
                                // Skips the length of "screenshots_ok/monthly_" past the marker,
                                // takes the next seven characters and turns '_' into '/'. For a
                                // path containing "screenshots_ok/monthly_2021_03/" this gives
                                // "2021/03".
                                dateString = dateString.Substring(idx + "screenshots_ok/monthly_".Length, 7).Replace('_', '/');
                                // "2021/03" fails "MM/yyyy" and matches "yyyy/MM", giving March
                                // 2021. Parsing uses the current culture because the provider is
                                // null. Text matching neither format is stored as it is.
                                if (DateTime.TryParseExact(dateString, "MM/yyyy", null, System.Globalization.DateTimeStyles.None, out var dt))
                                    webElement.date = dt.ToString("MMM yyyy", System.Globalization.CultureInfo.CurrentUICulture);
                                else if (DateTime.TryParseExact(dateString, "yyyy/MM", null, System.Globalization.DateTimeStyles.None, out dt))
                                {
                                    // Uses the full month name in the UI culture and upper-cases
                                    // the first letter, so a lower-case result such as "mars 2021"
                                    // becomes "Mars 2021".
                                    webElement.date = dt.ToString("MMMM yyyy", System.Globalization.CultureInfo.CurrentUICulture);
                                    webElement.date = webElement.date.Substring(0, 1).ToUpper() + webElement.date.Substring(1);
                                }
                                else webElement.date = dateString;
                            }
                        }

                        // The second P holds the counters. When it is absent, downloads stays
                        // unset.
                        if (extra__ != null)
                        {
                            try
                            {
                                // Removes the SPAN that wraps an fa-comment icon so the remaining
                                // text is only the downloads counter. Failures here are ignored,
                                // and the text is then read as it stands.
                                if (extra__.ChildCount > 0)
                                {
                                    var inside_spans = extra__.GetElementsByTagName("SPAN");
                                    if (inside_spans.FirstOrDefault() != null)
                                    {
                                        inside_spans.Where(span => span.Children?.Where(inner => inner.ClassList.Contains("fa-comment")).FirstOrDefault() != null)
                                            .FirstOrDefault()?.Remove();
                                    }
                                }
                            }
                            catch
                            {
                            }
                            string downloads = extra__.InnerText;
                            // An empty or whitespace counter is shown as "0".
                            if (string.IsNullOrWhiteSpace(downloads)) webElement.downloads = "0";
                            else webElement.downloads = downloads;
                        }
                        // Favorites are not scraped, so every item gets "0".
                        webElement.favorites = "0";
                        webElement.level = level;
                        items.Add(webElement);
                    }
                    catch { }
                }
                level++;
            }
            // Rendering first means DocumentLoaded fires before the cache is written. SaveToCache
            // swallows its own errors, so a failed write cannot undo the load.
            ParseDocumentCore(items.ToArray());
            SaveToCache(items.ToArray());
        }

        /// <summary>
        /// Common last step of the network, cache and locale paths. The page is always titled with
        /// the Web_WhatsNew string, and DocumentLoaded is then raised.
        /// </summary>
        private void ParseDocumentCore(WebElement[] webElements)
        {
            this.DocumentText = BuildHtml(StringsLocale.Web_WhatsNew, bgColor, webElements);
            OnDocumentLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Only BuildHtml1 is called from here.
        /// </summary>
        private string BuildHtml(string title, Color bgColor, params WebElement[] items)
        {
            return BuildHtml1(title, bgColor, items);
        }

        /// <summary>
        /// Builds the grid layout. The {$name} placeholders in the page template are replaced with
        /// CSS, script and HTML-encoded localized strings, and the tiles are then spliced in where
        /// {$content} stood.
        /// </summary>
        private string BuildHtml1(string title, Color bgColor, params WebElement[] items)
        {
            var cssBgColor = ColorToWeb(bgColor);
            string css = @"
html,body {
	height: 100%;
	margin: 0;
}
body {
	cursor: default;
}
a {
	text-decoration:none;
}
a{color:#0066CC;}
a:visited{color:#0066CC;}
a:hover{color:#0066CC;}
a:active{color:#0066CC;}
body {
	font-family: Segoe UI, Tahoma, Verdana, Geneva, sans-serif;
	font-size: 8pt;
}
body>div {
	padding: 10px;
}
body>div>div {
	overflow: hidden;
}
.tile {
	margin: 4px 6px 4px 4px;
	display:inline-block;
	border:1px solid #e0e0e0;
	padding:5px;
	height: 200px;
	width: 250px;
	position:relative;
	overflow:hidden;
	color:black;
}
/*.tile-img-container{width:80px;height:80px;max-width:80px;max-height:80px;overflow:hidden;}.tile-img-holder{left:-1px;top:0;width:80px;height:80px;position:absolute;}.tile-img{max-width:100%;}.tile-content{padding-left:5px;max-width:165px;overflow:hidden;}.tile-content-title{font-weight:600;}.tile-content-row div{display:inline-block;}*/
.vcenter {
	display: table-cell;
	vertical-align: middle;
}
.nowrap {
	white-space: nowrap;
}
h2,h3 {
	padding:0;
	margin:0 0 10px 5px;
}
.no-select {
	-webkit-touch-callout: none;
	-webkit-user-select: none;
	-khtml-user-select: none;
	-moz-user-select: none;
	-ms-user-select: none;
	user-select: none;
}
/*.right {
	float: right;
	margin: 0 2px;
}*/
.social {
	
}
.social-icon:hover {
	background-color: silver;
}
.social-icon {
	max-width: 20px;
	max-height: 20px;
}
.social-icon>svg {
	width: 16px;
	height: 16px;
	padding: 2px;
}
#social-list {
	display: inline-block;
	position: absolute;
	right: 10px;
	margin: -2px 0 0 0;
}
#social-list>li {
	display: inline-block;
	vertical-align: middle;
	margin: 0 1px;
}
#background {
	position: fixed; 
	box-sizing: border-box; 
	display: block; 
	top: 0; 
	bottom: 0; 
	left: 0; 
	right: 0;
}
#background>div {
	position: absolute;
	bottom: -300px;
	width: 100%;
	height: 120%;
	/*background: radial-gradient(circle, #eee, transparent, transparent);*/
}
#header {
	position: fixed; 
	box-sizing: border-box; 
	height: 80px;
	width: 100%;
	background: white;
	color: black;
	z-index: 1;
}
#title h2 {
	color: #ccc;
	margin: 0;
	padding: 0;
	vertical-align: middle;
	font-weight: 700;
	font-size: 20pt;
	line-height: 28pt;
	text-transform: uppercase;
}
#title-nav {
	width: 100%;
	font-size: 15pt;
	line-height: 19pt;
	text-transform: uppercase;
	position: relative;
}
#title-nav>div {
	display: inline-block;
}
.first-letter::first-letter {
	font-size: larger;
}
.nav-right {
	position: absolute;
	right: 0;
}
#footer {
	border-width: 1px 0 0 0;
	border-top-color: #eee;
	border-top-style: solid;
	padding: 10px;
	width: 100%;
	left: 0px;
	bottom: 0px;
	position: fixed;
	box-sizing: border-box;
	font-size: 8pt;
	background: #fff;
}
#section {
	left: 0px;
	top: 80px;
	right: 0px;
	bottom: 40px;
	position: absolute;
}
.tile {
	background:white;
	cursor:default;
	padding: 0;
}
.tile:hover {
	opacity:1;
	border:1px solid silver;
	box-shadow:0px 0px 8px #ddd;
}
.tile-img2-container {
	width: 244px;
	height: 137px;
	position: relative;
	overflow: hidden;
	margin: 3px 3px 0 3px;
}
.tile-img2 {
	height: auto;
	width: auto;
	max-width: 244px;
	margin-top: -53px;
}
.tile-content2 {
	padding: 10px;
	max-width: 220px;
	overflow: hidden;
}
.tile-title {
	font-weight: 600;
	font-size: 12pt;
	line-height: 13pt;
	margin-top: -3px;
	color: #333;
}
.tile-row {
	color: #888;
	font-size: 9pt;
}
/*.tile-date{line-height:10pt;}*/
#tile-box {
	/*background:red;*/
	margin-left: auto;
	margin-right: auto;
	display: table;
}
.tile-image {
	width: 100%;
	height: 100%;
	background: center center no-repeat; background-size: cover;
}
.tile-info {
	line-height: 10pt;
}
.tile-info>div {
	display: inline-block;
}
.tile-infobox {
	margin-right: -10px;
	float: right;
}
.tile-infoitem {
	background:gray;
	padding:0px 4px 1px;
	border-radius:5px;
	color: white;
	margin-left: 1px;
	display: inline-block;
}
.tile-downloads {
	background: rgb(153,204,221);
}
.tile-favorites {
	background: rgb(255,170,170);
}
.tile-zoom {
	background: white;
	padding: 0px 5px;
	border-radius: 5px;
	right: 3px;
	top: 3px;
	color: black;
	font-weight: bold;
	position: absolute;
	opacity:0.3;
	font-size: 11pt;
}
.tile-zoom .inverted {
	background: black;
	color: white;
}
.tile-zoom:hover {
	opacity: 0.85;
}
.tile-zoom>span {
	line-height: 13pt;
	vertical-align: top;
}
.more-tiles {
	visibility: hidden;
	background:white;
	padding:3px 5px 5px 5px;
	border-radius:3px;
	border:1px solid #e0e0e0;
	text-align:center;
	margin:4px 8px 4px 4px;
	font-size:12pt;
	cursor:default;
}
.more-tiles:hover {
	background:#f1f1f1;
	border:1px solid silver;
}
#imageViewer {
	left: 0px;
	top: 0px;
	right: 0px;
	bottom: 0px;
	visibility: hidden;
	position: fixed;
	z-index: 10000;
}
#imageViewer>.iView-bg {
	background: black;
	left: 0px;
	top: 0px;
	right: 0px;
	bottom: 0px;
	position: absolute;
	opacity: 0.8;
}
#imageViewer>.iView-image {
	background: url() fixed no-repeat center;
	left: 0px;
	top: 0px;
	right: 0px;
	bottom: 0px;
	position: absolute;
}
#imageViewer>.iView-bg.inverted {
	background: white;
}

@media (max-width:580px) {
	.tile {
		margin: 2px 4px 2px 2px;
		height: 160px;
		width: 200px;
	}
	.tile-img2-container {
		width: 194px;
		height: 109px;
	}
	.tile-img2 {
		max-width: 194px;
		margin-top: -42px;
	}
	.tile-content2 {
		padding: 8px;
		max-width: 176px;
	}
	.tile-title {
		font-size: 10pt;
		line-height: 10pt;
	}
	.tile-row {
		font-size: 8pt;
	}
	/*.tile-date{line-height:8pt}*/
	.tile-info {
		line-height: 8pt;
	}
	.tile-infobox {
		margin-right: -8px;
	}
	.tile-infoitem {
		border-radius: 3px;
	}
	.more-tiles {
		margin:4px 5px 4px 2px;
	}
}
@media (min-width:400px) {
	#tile-box {
		max-width: 420px;
	}
}
@media (min-width:581px) {
	#tile-box {
		max-width: 528px;
	}
}
@media (min-width:840px) {
	#tile-box {
		max-width: 792px;
	}
}
@media (min-width:1100px) {
	#tile-box {
		max-width: 1058px;
	}
}
@media (min-width:1360px) {
	#tile-box {
		max-width: 1322px;
	}
}
@media (min-width:1620px) {
	#tile-box {
		max-width: 1588px;
	}
}
";
            // Page skeleton: a fixed header with the recents title and a "more" link, a centred
            // tile box, a fixed footer, and a hidden full-screen image viewer that the script
            // shows on zoom.
            string html = @"<!DOCTYPE html><html xmlns=""http://www.w3.org/1999/xhtml""><head><meta charset=""utf-8"" /><meta http-equiv=""X-UA-Compatible"" content=""IE=edge""/><meta name=""viewport"" content=""user-scalable=no, width=device-width, height=device-height, initial-scale=1, minimum-scale=1, maximum-scale=1"" /><title>{$title}</title><style>{$css}</style></head><body class=""no-select"" onload=""onload();""><div id=""header""><div id=""title-nav""><div class=""first-letter"" style=""color:#333;"">{$recents}</div><div style=""position:absolute;right:10px;""><a href=""http://community.example/files/"" style=""vertical-align:middle;"">{$more}</a></div></div></div><div id=""background""><div></div></div><div id=""section""><div style=""position:relative;margin-top:-8px;""><div id=""tile-box"">{$content}<div class=""more-tiles"">{$moreitems}</div></div></div><div class=""spacer"" style=""height:40px;""></div></div><div id=""footer""><div style=""vertical-align:middle;display:inline-block;"">{$findmore}<a href=""http://community.example/files/"">{$downloads}</a></div><ul id=""social-list""><li><a href=""http://community.example/"" class=""social"">Community.example</a></li><li><a href=""https://www.facebook.com/ExampleCommunity"" class=""social""><div class=""social-icon""><svg xmlns=""http://www.w3.org/2000/svg"" xmlns:xlink=""http://www.w3.org/1999/xlink"" version=""1.1"" baseProfile=""full"" viewBox=""0 0 256.04 256.04"" enable-background=""new 0 0 256.04 256.04"" xml:space=""preserve""><path fill=""#0096FF"" fill-opacity=""1"" stroke-linejoin=""round"" d=""M 106,139L 72,139L 72,100L 106,100L 106,68.0003C 106,68.0003 105,50 118,35.0001C 134,18 157,21.0004 162,21.0004C 167,21.0004 186,22 186,22L 186,57L 163,57C 163,57 154,57 150,61C 146,65 146,73 146,73L 146,100L 184,100L 179,139L 146,139L 146,238L 106,238L 106,139 Z ""></path></svg></div></a></li><li><a href=""http://twitter.com/ExampleCommunity"" class=""social""><div class=""social-icon""><svg xmlns=""http://www.w3.org/2000/svg"" xmlns:xlink=""http://www.w3.org/1999/xlink"" version=""1.1"" baseProfile=""full"" viewBox=""0 0 256.04 256.04"" enable-background=""new 0 0 256.04 256.04"" xml:space=""preserve""><path fill=""#0096FF"" fill-opacity=""1"" stroke-width=""0.2"" stroke-linejoin=""round"" d=""M 26.1493,41.712C 26.1492,41.712 69.0174,92.6904 126.947,91.5318C 116.52,42.8706 172.133,11.5885 209.208,47.5051C 217.318,46.3464 232.38,41.712 240.49,34.7604C 233.538,53.298 224.269,59.0912 218.477,62.567C 223.111,63.7256 239.331,57.9325 246.283,54.4567C 245.124,59.0911 230.063,74.1528 221.952,79.9458C 231.221,164.524 132.74,271.115 8.77026,202.757C 35.418,207.392 74.8104,192.33 81.762,181.903C 73.6518,184.22 44.6868,176.11 35.418,148.303C 36.2231,148.937 48.8065,151.236 57.4314,148.303C 22.6734,137.876 18.0391,107.752 19.1977,99.642C 27.3078,105.435 36.5766,106.594 40.0524,105.435C 4.13586,76.47 26.1492,41.712 26.1493,41.712 Z ""></path></svg></div></a></li></ul></div><div id=""imageViewer"" onclick=""hideZoomViewer();""><div class=""iView-bg inverted""></div><div class=""iView-image""></div></div>{$script}</body></html>";

            // One tile per item. The thumbnail goes into a CSS background-image inside single
            // quotes, which is why CssUrlValue escapes quotes and parentheses.
            string item_html = @"<a href=""{$uri}"" target=""_blank""><div class=""tile""><div class=""tile-img2-container""><div class=""tile-image"" style=""background-image:url('{$thumb_url}')""></div></div><div class=""tile-content2 nowrap""><div class=""tile-title"">{$item_title}</div><div class=""tile-row""><span>{$by}:&nbsp;</span><span>{$creator}</span></div><div class=""tile-row tile-info""><div class=""tile-date"">{$date}</div><div class=""tile-infobox""><div class=""tile-infoitem tile-downloads"">&#8582; <span>{$downloads}</span></div></div></div></div></div></a>";

            // On load, the script puts a "+" zoom button into every thumbnail container and makes
            // links non-draggable. Clicking the zoom button copies the tile's background image
            // into the viewer; slice(4, -1) strips the surrounding "url(" and ")". Selection and
            // mouse-down defaults are suppressed page-wide.
            string script = @"<script>function onload() {insertZoomers();disableDragging()}function insertZoomers() {var items=document.getElementsByClassName('tile-img2-container');if (items && items.length) {var zoomer='<div class=""tile-zoom"" onclick=""showZoomViewer(this);return false;""><span>+</span></div>';for (var i=0;i < items.length;i++){if (!containsZoomer(items[i]))items[i].innerHTML=zoomer+items[i].innerHTML;}}}function containsZoomer(item) {var children=item.children;for (var i=0;i < children.length;i++){if (children[i].className=='tile-zoom') return true;}return false;}function showZoomViewer(item) {var children=item.parentElement.children;if (!children) return;var thumb;for (var i=0;i < children.length;i++) {if (children[i] != item && children[i].className != item.className) {thumb=children[i];break;}}if (!thumb) return;var url;if (thumb.tagName.toUpperCase()==""IMG"") {url=thumb.src;} else {url=thumb.style.backgroundImage;if (url) url=url.slice(4, -1);}if (url) {var imageViewer=document.getElementById('imageViewer');if (imageViewer) {imageViewer.children[1].style.backgroundImage='url('+url+')';imageViewer.style.visibility='visible';}}};function hideZoomViewer() {var imageViewer=document.getElementById('imageViewer');if (imageViewer) {imageViewer.style.visibility='hidden';}}/* disable selection IE8 */
document.onselectstart = function() {return false;}; document.onmousedown = function() {return false;};
function disableDragging() {document.querySelectorAll('A').forEach((link) => {link.draggable=false;});}</script>";


            // Token replacement runs before the tiles are inserted, so text scraped into tiles is
            // never scanned for these tokens. CSS and script go in raw, and everything else is
            // HTML-encoded. Web_More loses its dots, so "More..." becomes "More".
            StringBuilder docHtml = new StringBuilder(html)
                .Replace("{$css}", css)
                .Replace("{$title}", WebUtility.HtmlEncode(title))
                .Replace("{$bgcolor}", cssBgColor)
                .Replace("{$findmore}", WebUtility.HtmlEncode(StringsLocale.Web_FindMore))
                .Replace("{$downloads}", WebUtility.HtmlEncode(StringsLocale.Web_Downloads))
                .Replace("{$recents}", WebUtility.HtmlEncode(StringsLocale.Web_Recents))
                .Replace("{$more}", WebUtility.HtmlEncode(StringsLocale.Web_More.Trim('.')))
                .Replace("{$moreitems}", WebUtility.HtmlEncode(StringsLocale.Web_ShowMore))
                .Replace("{$script}", script)
                .Replace("{$close}", WebUtility.HtmlEncode(StringsLocale.Dlg_BtnClose));

            // Ten is the length of "{$content}". contentOffset then marks where InsertItems
            // splices in the tiles.
            int contentOffset = StringBuilderHelper.IndexOf(docHtml, "{$content}");
            docHtml.Remove(contentOffset, 10);
            InsertItems(docHtml, items, item_html, ref contentOffset);

            return docHtml.ToString();
        }

        /// <summary>
        /// Alternative horizontal slider layout with arrow "flippers" and a close button. It uses
        /// the same token and {$content} scheme as BuildHtml1, but conditional comments hide the
        /// body from IE7 and below.
        /// </summary>
        private string BuildHtml2(string title, Color bgColor, params WebElement[] items)
        {
            var cssBgColor = ColorToWeb(bgColor);
            string css = @"body{font-family:Segoe UI,Tahoma,Verdana,Geneva,sans-serif;font-size:8pt;font-weight:300;cursor:default;}
a{color:#0096ff;cursor:pointer;text-decoration:none;}
.tile{margin:4px 6px 4px 4px;display:inline-block;border:1px solid #e0e0e0;padding:5px;height:150px;width:195px;position:relative;overflow:hidden;color:black;}
.tile>div{box-sizing:border-box;max-width:191px;}
.vcenter{display:table-cell;vertical-align:middle;}
.nowrap{white-space:nowrap;}
.no-select {-webkit-touch-callout:none;-webkit-user-select:none;-khtml-user-select:none;-moz-user-select:none;-ms-user-select:none;user-select:none;}
#title-nav {font-size:13pt;line-height:15pt;text-transform:uppercase;color:#333;}
#title-nav>div,#title-nav>ul{display:inline-block;}
.first-letter::first-letter {font-size:14.5pt;}
.social-list {display:inline-block;margin:0px;padding:0px;list-style-type:none;position:absolute;right:0;top:0;bottom:0;}
.social-list>li {display:inline-block;}
.social-icon{max-width:16px;max-height:16px;height:16px;/*IE8 fix*/}
.tile{background:white;cursor:default;padding:0;}
.tile:hover{opacity:1;border:1px solid silver;box-shadow:0px 0px 8px #ddd;}
.tile-img2-container{width:196px;height:100px;position:relative;overflow:hidden;margin:2px 2px 0 2px;}
.tile-img2{height:auto;width:auto;max-width:196px;margin-top:-53px;}
.tile-content2{padding:5px;max-width:184px;overflow:hidden;}
.tile-title{font-weight:600;font-size:10pt;line-height:10pt;margin-top:-3px;color:#333;}
.tile-row{color:#888;font-size:8.5pt;}
#tile-box{margin-left:auto;margin-right:auto;display:table;}
.tile-image{width:100%;height:100%;background:center center no-repeat;background-size:cover;}
.tile-info{line-height:10pt;}
.tile-info>div{display:inline-block;}
.tile-infobox{margin-right:-5px;float:right;}
.tile-infoitem{display:inline-block;color:#bbb;font-weight:600;}
.tile-zoom{background:white;padding:0px 5px;border-radius:5px;right:3px;top:3px;color:black;font-weight:bold;position:absolute;opacity:0.3;font-size:11pt;}
.tile-zoom .inverted{background:black;color:white;}
.tile-zoom:hover{opacity:0.85;}
.tile-zoom>span{line-height:13pt;vertical-align:top;}
#sliderContainer {width:100%;position:absolute;}
#sliderContent {width:100%;display:inline-block;overflow:auto;overflow-x:hidden;}
.flipper{background:#e0e0e0;color:#666;opacity:0.5;filter:alpha(opacity=50);width:30px;position:absolute;left:0;top:0;bottom:0;display:block;text-align:center;font-size:40px;font-weight:400;}
.flipper:hover{opacity:0.85;filter:alpha(opacity=85);}
.flipper-glyph{left:0px;top:25%;right:0px;margin-top:25%;position:absolute;}
.flipper-right{left:auto;right:0;}
#closeBtn{color:#bbb;}
#closeBtn:hover{color:#666;}
#closeBtn>div{font-family:'Wingdings 2';font-size:18pt;display:inline-block;margin-left:30px;vertical-align:sub;}
";
            // The header row also carries a close link whose title is filled from {$close}.
            string html = @"<!DOCTYPE html><html xmlns=""http://www.w3.org/1999/xhtml""><head><meta charset=""utf-8""><meta http-equiv=""X-UA-Compatible"" content=""IE=edge""><meta name=""viewport"" content=""user-scalable=no, width=device-width, height=device-height, initial-scale=1, minimum-scale=1, maximum-scale=1""><title>{$title}</title><style>{$css}</style></head><body class=""no-select"" style=""margin: 0px; width: 100%; height: 100%; overflow: hidden; box-sizing: border-box;""><!--[if IE 7 ]> <div id=""system"" class=""ie7"">IE7 NOT SUPPORTED! PLEASE UPGRADE YOUR BROWSER!</div><![endif]--><!--[if (gt IE 7)|!(IE)]><!--><div class=""header"" style=""margin: 5px 10px; display: block;""><div id=""title-nav"" style=""position: relative;""><div class=""first-letter nav-left"">{$recents}</div><div style=""color:#eee; margin:auto 10px;"">•&nbsp;•&nbsp;•</div><div class=""first-letter nav-left""><a href=""http://community.example/files/"">{$more}</a></div><div style=""display:inline-block;position:absolute;right:0;top:0;bottom:0;margin:0;padding:0;""><ul class=""social-list"" style=""position:relative;""><li><a href=""http://community.example"" title=""Example Community""><span style=""font-size:9pt;/*line-height:13pt;*/vertical-align:top;"">Example</span><span class=""first-letter"" style=""display:inline-block;"">Community</span></a></li>&nbsp;<li style=""vertical-align:sub;""><a class=""social"" href=""https://www.facebook.com/ExampleCommunity"" title=""Example Community sur Facebook""><div id=""fb-icon"" class=""social-icon""><svg xmlns=""http://www.w3.org/2000/svg"" enable-background=""new 0 0 256.04 256.04"" viewBox=""0 0 256.04 256.04"" xmlns:xml=""http://www.w3.org/XML/1998/namespace"" xml:space=""preserve"" baseProfile=""full"" version=""1.1"" xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:xml=""http://www.w3.org/XML/1998/namespace""><path fill=""#0096ff"" fill-opacity=""1"" stroke-linejoin=""round"" d=""M 106 139 L 72 139 L 72 100 L 106 100 L 106 68.0003 C 106 68.0003 105 50 118 35.0001 C 134 18 157 21.0004 162 21.0004 C 167 21.0004 186 22 186 22 L 186 57 L 163 57 C 163 57 154 57 150 61 C 146 65 146 73 146 73 L 146 100 L 184 100 L 179 139 L 146 139 L 146 238 L 106 238 L 106 139 Z""></path></svg></div></a></li>&nbsp;<li style=""vertical-align:sub;""><a class=""social"" href=""http://twitter.com/ExampleCommunity"" title=""Example Community sur Twitter""><div id=""tw-icon"" class=""social-icon""><svg xmlns=""http://www.w3.org/2000/svg"" enable-background=""new 0 0 256.04 256.04"" viewBox=""0 0 256.04 256.04"" xmlns:xml=""http://www.w3.org/XML/1998/namespace"" xml:space=""preserve"" baseProfile=""full"" version=""1.1"" xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:xml=""http://www.w3.org/XML/1998/namespace""><path fill=""#0096ff"" fill-opacity=""1"" stroke-linejoin=""round"" stroke-width=""0.2"" d=""M 26.1493 41.712 C 26.1492 41.712 69.0174 92.6904 126.947 91.5318 C 116.52 42.8706 172.133 11.5885 209.208 47.5051 C 217.318 46.3464 232.38 41.712 240.49 34.7604 C 233.538 53.298 224.269 59.0912 218.477 62.567 C 223.111 63.7256 239.331 57.9325 246.283 54.4567 C 245.124 59.0911 230.063 74.1528 221.952 79.9458 C 231.221 164.524 132.74 271.115 8.77026 202.757 C 35.418 207.392 74.8104 192.33 81.762 181.903 C 73.6518 184.22 44.6868 176.11 35.418 148.303 C 36.2231 148.937 48.8065 151.236 57.4314 148.303 C 22.6734 137.876 18.0391 107.752 19.1977 99.642 C 27.3078 105.435 36.5766 106.594 40.0524 105.435 C 4.13586 76.47 26.1492 41.712 26.1493 41.712 Z""></path></svg></div></a></li></ul><a id=""closeBtn"" title=""{$close}""><div>Í</div></a></div></div></div><div id=""sliderContainer""><div id=""sliderContent""><div id=""tile-box"" style=""padding:0 36px;/*padding-right:6px;padding-left:6px;*/white-space:nowrap;box-sizing:content-box;"">{$content}</div></div><div class=""flipper flipper-left""><div class=""flipper-glyph"">‹</div></div><div class=""flipper flipper-right""><div class=""flipper-glyph"">›</div></div></div>{$script}<!--<![endif]--></body></html>";

            string item_html = @"<a href=""{$uri}"" target=""_blank""><div class=""tile""><div class=""tile-img2-container""><div class=""tile-image"" style=""background-image:url('{$thumb_url}')""></div></div><div class=""tile-content2 nowrap""><div class=""tile-title"">{$item_title}</div><div class=""tile-row""><span>{$by}:&nbsp;</span><span>{$creator}</span></div><div class=""tile-row tile-info""><div class=""tile-date"">{$date}</div><div class=""tile-infobox""><div class=""tile-infoitem tile-downloads"">&#8582; <span>{$downloads}</span></div></div></div></div></div></a>";

            // The script brings its own addEventListener so that old IE attachEvent works too. It
            // scrolls the slider sideways by 30 pixels per wheel notch, hides a flipper at either
            // end, scrolls a page of tiles per flipper click, and repeats every 600 ms while a
            // flipper is held. A click on a tile more than 20 percent hidden scrolls it into view
            // instead of following the link. The close button calls window.external.Close when
            // that exists and otherwise the WebView2 host object named bridge.
            string script = @"
<script type=""text/javascript"">
var cacheFuncs = []; var cacheFuncDetaches = []; var cacheFuncUses = []; var cacheTargets = [];
function addEventListener(obj,ev,func){
if (obj.addEventListener){ obj.addEventListener(ev,func, false); } else if (obj.attachEvent){ /* IE */
for (var i = 0; i < cacheFuncs.length; i++) { if (cacheFuncs[i] == func && cacheTargets[i] == obj) { obj.attachEvent('on'+ev,cacheFuncDetaches[i]); cacheFuncUses[i]++; cacheTargets[i]=obj; return; } }
var funcref;
obj.attachEvent('on'+ev,funcref = (function(fn,el) { return function() {fn.call(el, event)}; }(func, obj)));
cacheFuncs.push(func); cacheFuncDetaches.push(funcref); cacheFuncUses.push(1); cacheTargets.push(obj);
} }
function removeEventListener(obj,ev,func){
if (obj.removeEventListener){ obj.removeEventListener(ev,func, false); } else if (obj.detachEvent){ /* IE */
for (var i = 0; i < cacheFuncs.length; i++) { if (cacheFuncs[i] == func && cacheTargets[i] == obj) { obj.detachEvent('on'+ev,cacheFuncDetaches[i]); if (cacheFuncUses[i] > 0) cacheFuncUses[i]--; return; }	}
obj.detachEvent('on'+ev,func);
} }
function onload(e) { toggleFlippers(sliderContent); disableDragging(); }
function onmousewheel(e) {
/* cross-browser wheel delta */
e = window.event || e; /* old IE support */
var delta = Math.max(-1, Math.min(1, (e.wheelDelta || -e.detail)));
this.scrollLeft -= (delta * 30);
e.preventDefault ? e.preventDefault() : (e.returnValue = false);
toggleFlippers(this);
}
function onresize(/*e*/) { toggleFlippers(sliderContent); }
function onscroll(e) { toggleFlippers(sliderContent); }
document.body.onload=onload; document.body.onresize=onresize;
/* disable selection IE8 */
document.onselectstart = function() { return false; }; document.onmousedown = function() { return false; };
var sliderContent = document.getElementById('sliderContent'); addEventListener(sliderContent, 'mousewheel', onmousewheel); addEventListener(sliderContent, 'scroll', onscroll);
var flipperLeft, flipperRight;
if (sliderContent) {
var parent = sliderContent.parentElement;
var flippers = parent.getElementsByClassName ? parent.getElementsByClassName('flipper') : document.querySelectorAll('.flipper');
if (flippers) {
flipperLeft = flippers[0]; flipperRight = flippers[1];
addEventListener(flipperLeft, 'click', onflipperClick); addEventListener(flipperRight, 'click', onflipperClick); addEventListener(flipperLeft, 'mousedown', onflipperPress); addEventListener(flipperRight, 'mousedown', onflipperPress);
if (!flipperLeft.addEventListener) { /* IE8 */ addEventListener(flipperLeft, 'dblclick', onflipperClick); addEventListener(flipperRight, 'dblclick', onflipperClick); }
addEventListener(flipperLeft, 'mousewheel', onflipperMouseWheel); addEventListener(flipperRight, 'mousewheel', onflipperMouseWheel);
if (flipperLeft.style['msTextCombineHorizontal'] != undefined) { flipperLeft.innerHTML = '<div class=""flipper-glyph"">❬</div>'; flipperRight.innerHTML = '<div class=""flipper-glyph"">❭</div>'; }
} }
var supportsSvg = function() { return document.implementation.hasFeature('http://www.w3.org/TR/SVG11/feature#Image', '1.1'); }	
if (!supportsSvg()) {
var svgContainer = document.getElementById('fb-icon');
if (svgContainer) svgContainer.innerHTML = '<span style=""font-family:Trebuchet MS;text-transform:none;font-size:smaller;margin:auto 5px;display:inline-block;""><b>f</b></span>';
svgContainer = document.getElementById('tw-icon');
if (svgContainer) svgContainer.innerHTML = '<span style=""font-family:Trebuchet MS;text-transform:none;font-size:larger;margin:auto 5px;display:inline-block;""><b>t</b></span>';
}
function onItemClick(e) {
e = window.event || e;
var target = e.target ? e.target : e.srcElement;
if (target.tagName !== 'A') {
var parent = target.offsetParent;
while (parent != null) {
if (parent.tagName == 'DIV' && parent.className == 'tile') {
var timeDiff = Math.abs(new Date() - timeChecker);
if (ensureItemVisible(parent) || timeDiff < 400) { e.preventDefault ? e.preventDefault() : (e.returnValue = false); }
break; }
parent = parent.offsetParent; }
return; } }
function onItemDoubleClick(e) {
e = window.e || e;
var target = e.target ? e.target : e.srcElement;
if (target.tagName !== 'A') {
var parent = target.offsetParent;
while (parent != null) {
if (parent.tagName == 'DIV' && parent.className == 'tile') {
e.preventDefault ? e.preventDefault() : (e.returnValue = false);
break; }
parent = parent.offsetParent; }
return; } }
addEventListener(document,'click', onItemClick); addEventListener(document,'dblclick', onItemDoubleClick);
function ensureItemVisible(item) {
var rc = item.getBoundingClientRect(); var container = sliderContent; var check, offset;
if (rc.left < 0) { check = -rc.left / (rc.width != undefined ? rc.width : (rc.right - rc.left)); offset = rc.left - 40/*10*/; } else if (rc.right > container.clientWidth) { check = (rc.right - container.clientWidth) / (rc.width != undefined ? rc.width : (rc.right - rc.left)); offset = rc.right - container.clientWidth + 40/*10*/; } else return false;
if (check > 0.20) { container.scrollLeft += Math.floor(offset); return true; }
return false; }
var timeChecker;
function toggleFlippers(slider) {
if (slider == undefined || !slider.scrollLeft || slider.scrollLeft == 0) { timeChecker = new Date(); flipperLeft.style.visibility = 'collapse'; } else { flipperLeft.style.visibility = ''; }
if (slider == undefined || slider.scrollWidth == slider.clientWidth || slider.scrollLeft >= slider.scrollWidth - slider.clientWidth) { timeChecker = new Date(); flipperRight.style.visibility = 'collapse'; } else { flipperRight.style.visibility = ''; }
}
function scrollPage() {				
var sX = sliderContent.scrollLeft; var cW = sliderContent.clientWidth;
var tiles = sliderContent.getElementsByClassName ? sliderContent.getElementsByClassName('tile') : document.querySelectorAll('.tile');
if (tiles) {
var current, bound;
if (this == flipperLeft) {
for (i = tiles.length-1; i >= 0; i--) { current = tiles[i]; bound = current.getBoundingClientRect(); if (bound.left < 0) break; }
if (bound) sliderContent.scrollLeft -= Math.floor((cW - bound.right) -40/*10*/ -4);
}
else if (this == flipperRight) {
for (i = 0; i < tiles.length; i++) { current = tiles[i]; bound = current.getBoundingClientRect(); if (bound.left > cW || bound.right > cW) break; }
if (bound) sliderContent.scrollLeft += Math.floor(bound.left -40/*10*/);
} } }
function onflipperClick(e) { if (flipperClickDisabled) return false; scrollPage.call(this, e); }
function onflipperMouseWheel(e) { onmousewheel.call(sliderContent, e); }
function onflipperPress(e) {
e = window.event || e;
var flpr=e.currentTarget ? e.currentTarget : (e.srcElement.className == 'flipper-glyph' ? e.srcElement.offsetParent : e.srcElement);
clearPressTimer();
if (pressedFlipper) resetHandlers(pressedFlipper);
pressedFlipper = flpr; startPressTimer(flpr);
flipperTrackingDisabled = false; flipperClickDisabled = false;
addEventListener(flpr,'mouseup',flprmouseup=function() { flipperTrackingDisabled = false; clearPressTimer(); resetHandlers(flpr); return false; });
addEventListener(flpr,'mouseover',flprmouseover=function() { flipperTrackingDisabled = false; clearPressTimer(); startPressTimer(flpr); return false; });
addEventListener(flpr,'mouseout',flprmouseout=function() { flipperTrackingDisabled = true; clearPressTimer(); return false; });
return false; }
var pressedFlipper, flipperClickDisabled, flipperTrackingDisabled, pressTimer;
function resetHandlers(el) { removeEventListener(el,'mouseup',flprmouseup); removeEventListener(el,'mouseover',flprmouseover); removeEventListener(el,'mouseout',flprmouseout); }
function startPressTimer(el) { pressTimer = window.setTimeout(function() { flipperClickDisabled = true; clearPressTimer(); if (el.style.visibility !== 'collapse') { scrollPage.call(el, event); startPressTimer(el); } else { resetHandlers(el); } },600); }
function clearPressTimer() { window.clearTimeout(pressTimer); }
if (window.external.Close != undefined) {
document.getElementById('closeBtn').addEventListener('click', oncloseView);
function oncloseView(e) { if (window.external) window.external.Close(); else oncloseView2(e); }
} else {
addEventListener(document.getElementById('closeBtn'), 'click', oncloseView);
async function oncloseView(e) {
const bridge=chrome.webview.hostObjects.bridge;
await bridge.Close();
} }
function disableDragging() {document.querySelectorAll('A').forEach((link) => { link.draggable=false; });}</script>
";

            // Fewer tokens than in BuildHtml1, because this template has no footer strings.
            StringBuilder docHtml = new StringBuilder(html)
                .Replace("{$css}", css)
                .Replace("{$title}", WebUtility.HtmlEncode(title))
                .Replace("{$recents}", WebUtility.HtmlEncode(StringsLocale.Web_Recents))
                .Replace("{$more}", WebUtility.HtmlEncode(StringsLocale.Web_More.Trim('.')))
                .Replace("{$script}", script)
                .Replace("{$close}", WebUtility.HtmlEncode(StringsLocale.Dlg_BtnClose));

            int contentOffset = StringBuilderHelper.IndexOf(docHtml, "{$content}");
            docHtml.Remove(contentOffset, 10);
            InsertItems(docHtml, items, item_html, ref contentOffset);

            return docHtml.ToString();
        }

        /// <summary>
        /// Appends one filled copy of item_html per kept item to a separate buffer, then inserts
        /// that buffer at contentOffset and advances the offset past it. A null or empty items
        /// array leaves the page unchanged.
        /// </summary>
        private void InsertItems(StringBuilder docHtml, WebElement[] items, string item_html, ref int contentOffset)
        {
            if (items == null || items.Length == 0) return;
            // The capacity rounds the expected size down to whole KiB and adds 4 KiB. With a
            // 600-character template and 10 items, 6000 >> 10 is 5, plus 4 is 9, and shifting back
            // gives 9216 characters.
            StringBuilder insert = new StringBuilder((item_html.Length * items.Length >> 10) + 4 << 10);
            string by = StringsLocale.Web_by;
            // Items whose date parses to earlier than 1 September 2014 are left out. Dates that do
            // not parse are shown as their raw text instead.
            var minDate = new DateTime(2014, 9, 1);
            // Items whose name begins with this exact, case-sensitive text are never shown.
            string ignoreFile = "Sims 4 Tray Importer";
            // Class name filled into any {$opacity} token of the template.
            string greyopacity = "opacity75";
            int oldLength = 0;
            foreach (var item in items)
            {
                if (item.name.StartsWith(ignoreFile)) continue;
                string datetime;
                // Month-and-year dates from ParseDocument_V4 have fewer than four words, so
                // ConvertDate rejects them and they are shown as stored. Relative or full forms
                // become a short local date and time.
                if (ConvertDate(item.date, out DateTime dt))
                {
                    if (minDate.CompareTo(dt) > 0) continue;
                    datetime = dt.ToShortDateString() + " " + dt.ToShortTimeString();
                }
                else datetime = item.date;

                insert.Append(item_html);
                // Each Replace is limited to the range from oldLength to the current end, so only
                // the tile just appended is touched. The count is re-read on every call because
                // each replacement changes the length. Without the range, scraped text already
                // written into earlier tiles could be mistaken for tokens.
                insert
                    .Replace("{$by}", WebUtility.HtmlEncode(by), oldLength, insert.Length - oldLength)
                    .Replace("{$uri}", WebUtility.HtmlEncode(item.uri), oldLength, insert.Length - oldLength)
                    .Replace("{$thumb_url}", WebUtility.HtmlEncode(CssUrlValue(item.thumb_uri)), oldLength, insert.Length - oldLength)
                    .Replace("{$item_title}", WebUtility.HtmlEncode(item.name), oldLength, insert.Length - oldLength)
                    .Replace("{$creator}", WebUtility.HtmlEncode(item.creator), oldLength, insert.Length - oldLength)
                    .Replace("{$date}", WebUtility.HtmlEncode(datetime), oldLength, insert.Length - oldLength)
                    .Replace("{$downloads}", WebUtility.HtmlEncode(item.downloads), oldLength, insert.Length - oldLength)
                    .Replace("{$favorites}", WebUtility.HtmlEncode(item.favorites), oldLength, insert.Length - oldLength)
                    .Replace("{$opacity}", greyopacity, oldLength, insert.Length - oldLength);
                // Marks where the next tile starts.
                oldLength = insert.Length;
            }
            docHtml.Insert(contentOffset, insert);
            contentOffset += insert.Length;
        }

        /// <summary>
        /// Percent-encodes backslash, quotes, parentheses and line breaks so a URL cannot end the
        /// url('...') value early; "a(1).jpg" becomes "a%281%29.jpg". A null URL stays null.
        /// </summary>
        private static string CssUrlValue(string url)
        {
            return url?.Replace("\\", "%5C").Replace("'", "%27").Replace("\"", "%22").Replace("(", "%28").Replace(")", "%29")
                .Replace("\r", "%0D").Replace("\n", "%0A");
        }

        /// <summary>
        /// Parses three forms of date text. The first is "today" or "aujourd'hui" (either
        /// apostrophe) and the second is "yesterday" or "hier", each followed by ", h:mm" with
        /// optional am/pm. The third is "Month day year h:mm [am|pm]" with French or English month
        /// abbreviations. Any exception is caught and reported as false with the default DateTime.
        /// </summary>
        public bool ConvertDate(string date, out DateTime datetime)
        {
            if (date != null)
            {
                try
                {
                    if (date.StartsWith("aujourd'hui", StringComparison.OrdinalIgnoreCase) || date.StartsWith("aujourd’hui", StringComparison.OrdinalIgnoreCase) || date.StartsWith("today", StringComparison.OrdinalIgnoreCase))
                    {
                        var today = DateTime.Now;
                        // The comma search starts at index 5, past the first word. Without a comma
                        // there is no time, and the text is rejected. For "today, 2:30 pm" the
                        // comma is at 5, the rest splits into "2", "30" and "pm", and pm adds 12
                        // to give 14:30 today.
                        var timeIndex = date.IndexOf(',', 5);
                        if (timeIndex == -1)
                        {
                            datetime = default(DateTime);
                            return false;
                        }
                        // Splitting on both ':' and ' ' yields hour, minute and the am/pm marker
                        // in one array.
                        var times = date.Substring(timeIndex + 1).Trim().Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        bool addPM = times.Length > 2 && times[2].Equals("pm", StringComparison.OrdinalIgnoreCase);
                        // Hours of 12 or more are not shifted, so "12:05 pm" stays 12:05.
                        datetime = new DateTime(today.Year, today.Month, today.Day, int.Parse(times[0]) + (addPM && int.Parse(times[0]) < 12 ? 12 : 0), int.Parse(times[1]), 0);
                        // Relative times are read as clock time in the Windows zone with this ID
                        // and converted to the local zone. FindSystemTimeZoneById throws if the ID
                        // is unknown on the machine, which ends in the catch and a false result.
                        var time_in_past = "Romance Standard Time";
                        datetime = TimeZoneInfo.ConvertTime(datetime, TimeZoneInfo.FindSystemTimeZoneById(time_in_past), TimeZoneInfo.Local);
                        return true;
                    }
                    else if (date.StartsWith("hier", StringComparison.OrdinalIgnoreCase) || date.StartsWith("yesterday", StringComparison.OrdinalIgnoreCase))
                    {
                        var today = DateTime.Now;
                        // Same as the "today" branch, but the search starts at index 4, and the
                        // date is moved back one day before the zone conversion.
                        var timeIndex = date.IndexOf(',', 4);
                        if (timeIndex == -1)
                        {
                            datetime = default(DateTime);
                            return false;
                        }
                        var times = date.Substring(timeIndex + 1).Trim().Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        bool addPM = times.Length > 2 && times[2].Equals("pm", StringComparison.OrdinalIgnoreCase);
                        var mydate = new DateTime(today.Year, today.Month, today.Day, int.Parse(times[0]) + (addPM && int.Parse(times[0]) < 12 ? 12 : 0), int.Parse(times[1]), 0);
                        datetime = mydate.Subtract(new TimeSpan(1, 0, 0, 0));
                        var time_in_past = "Romance Standard Time";
                        datetime = TimeZoneInfo.ConvertTime(datetime, TimeZoneInfo.FindSystemTimeZoneById(time_in_past), TimeZoneInfo.Local);
                        return true;
                    }
                    else
                    {
                        // Month names must match exactly, including case and the trailing dots of
                        // the French abbreviations. The English list is tried only when the French
                        // one has no match.
                        var months = new List<string>(12) { "janv.", "fév.", "mars", "avril", "mai", "juin", "juil.", "août", "sept.", "oct.", "nov.", "déc." };
                        var months_eng = new List<string>(12) { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
                        var dates = date.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Needs at least four space-separated words. "Mar 5 2021 3:07 pm" gives
                        // month 3, day 5, year 2021 and 15:07. A day written as "5," makes
                        // int.Parse throw, so the result is false. Unlike the relative forms, no
                        // time-zone conversion is applied.
                        if (dates.Length > 3)
                        {
                            var monthIndex = months.IndexOf(dates[0]);
                            if (monthIndex == -1) monthIndex = months_eng.IndexOf(dates[0]);
                            if (monthIndex != -1)
                            {
                                // dates[3] holds "h:mm", and dates[4], if present, is the am/pm
                                // marker.
                                var hours = dates[3].Trim().Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                bool addPM = dates.Length > 4 && dates[4].Equals("pm", StringComparison.OrdinalIgnoreCase);
                                datetime = new DateTime(int.Parse(dates[2]), monthIndex + 1, int.Parse(dates[1]), int.Parse(hours[0]) + (addPM && int.Parse(hours[0]) < 12 ? 12 : 0), int.Parse(hours[1]), 0);
                                return true;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            datetime = default(DateTime);
            return false;
        }

        /// <summary>
        /// Raised on the network and cache paths after DocumentText is set, and again for each
        /// UpdateLocale rebuild that finds cached items.
        /// </summary>
        public event EventHandler DocumentLoaded;
        private void OnDocumentLoaded(EventArgs e)
        {
            // Set before the handlers run so they see the loaded state. HasJob is cleared only
            // after they return, so a LoadDocument call made from a handler is ignored.
            IsDocumentLoaded = true;
            DocumentLoaded?.Invoke(this, e);
            HasJob = false;
        }

        public event EventHandler DocumentCancelled;
        private void OnDocumentCancelled(EventArgs e)
        {
            // DocumentText keeps whatever an earlier load produced.
            IsDocumentLoaded = false;
            DocumentCancelled?.Invoke(this, e);
            HasJob = false;
        }

        /// <summary>
        /// Lower-case hex: Color.White gives "#ffffff", or "#ffffffff" with alpha first when
        /// includeAlpha is set.
        /// </summary>
        string ColorToWeb(Color color, bool includeAlpha = false)
        {
            if (includeAlpha) return $"#{color.A:x2}{color.R:x2}{color.G:x2}{color.B:x2}";
            return $"#{color.R:x2}{color.G:x2}{color.B:x2}";
        }

        /// <summary>
        /// The file's last write time seeds lastCacheLoad only once per process; later saves update
        /// it directly. Without a file, the cache is never considered fresh. Fresh means younger
        /// than 60 minutes.
        /// </summary>
        private bool ShouldLoadFromCache()
        {
            if (lastCacheLoad == null)
            {
                if (System.IO.File.Exists(WebCacheFile)) lastCacheLoad = System.IO.File.GetLastWriteTime(WebCacheFile);
                else return false;
            }
            return (DateTime.Now - lastCacheLoad.Value).TotalMinutes < 60;
        }

        /// <summary>
        /// Writes every parsed item as a web_item element under a web_cache root, one child element
        /// per field, and creates the folder if needed. Any failure is ignored and leaves
        /// lastCacheLoad unchanged.
        /// </summary>
        private void SaveToCache(WebElement[] web_elements)
        {
            try
            {
                System.Xml.Linq.XElement webCache = new System.Xml.Linq.XElement("web_cache");
                foreach (var elem in web_elements)
                {
                    var webItem = new System.Xml.Linq.XElement("web_item", new System.Xml.Linq.XElement("name", elem.name),
                        new System.Xml.Linq.XElement("creator", elem.creator), new System.Xml.Linq.XElement("date", elem.date), new System.Xml.Linq.XElement("thumb_uri", elem.thumb_uri), new System.Xml.Linq.XElement("thumb_uri_temp", elem.thumb_uri_temp),
                        new System.Xml.Linq.XElement("uri", elem.uri), new System.Xml.Linq.XElement("favorites", elem.favorites), new System.Xml.Linq.XElement("downloads", elem.downloads), new System.Xml.Linq.XElement("level", elem.level));
                    webCache.Add(webItem);
                }
                if (!System.IO.Directory.Exists(WebCachePath)) System.IO.Directory.CreateDirectory(WebCachePath);
                webCache.Save(WebCacheFile);
                // Restarts the 60-minute freshness window from now, so loads within the next hour
                // read the file instead of the network.
                lastCacheLoad = DateTime.Now;
            }
            catch { }
        }

        /// <summary>
        /// Reads the web_item elements back into WebElement objects. An item that fails to read is
        /// skipped, and a null level value counts as 0. Returns false with null when the file
        /// cannot be loaded. Returns false with an empty array when the file does not exist or
        /// holds no usable items.
        /// </summary>
        private bool TryLoadFromCache(out WebElement[] webElements)
        {
            var items = new List<WebElement>(20);
            try
            {
                if (System.IO.File.Exists(WebCacheFile))
                {
                    var webCache = System.Xml.Linq.XElement.Load(WebCacheFile);
                    foreach (var webItem in webCache.Elements("web_item"))
                    {
                        try
                        {
                            var webElement = new WebElement();
                            webElement.name = webItem.GetElementValue("name");
                            webElement.creator = webItem.GetElementValue("creator");
                            webElement.date = webItem.GetElementValue("date");
                            webElement.thumb_uri = webItem.GetElementValue("thumb_uri");
                            webElement.thumb_uri_temp = webItem.GetElementValue("thumb_uri_temp");
                            webElement.uri = webItem.GetElementValue("uri");
                            webElement.favorites = webItem.GetElementValue("favorites");
                            webElement.downloads = webItem.GetElementValue("downloads");
                            // level is the only non-string field. int.Parse throws on non-numeric
                            // text, which drops only that item.
                            webElement.level = int.Parse(webItem.GetElementValue("level") ?? "0");
                            items.Add(webElement);
                        }
                        catch { }
                    }
                }
            }
            catch { webElements = null; return false; }
            webElements = items.ToArray();
            return items.Count > 0;
        }

        /// <summary>
        /// Shared by the start of LoadPage, the connection-failure fallback and UpdateLocale.
        /// skipCheck ignores the age limit. On success, DocumentLoaded has already been raised.
        /// Exceptions from rendering or from event handlers are swallowed and give false.
        /// </summary>
        private bool TryParseFromCache(bool skipCheck = false)
        {
            try
            {
                if (skipCheck || ShouldLoadFromCache())
                {
                    if (TryLoadFromCache(out WebElement[] items))
                    {
                        ParseDocumentCore(items);
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Rebuilds DocumentText from the cached items so the localized strings in the page are
        /// redone, which raises DocumentLoaded again. Nothing happens when no document has loaded,
        /// and nothing changes if the cache is empty.
        /// </summary>
        public void UpdateLocale()
        {
            if (IsDocumentLoaded)
            {
                TryParseFromCache(true);
                return;
            }
        }
    }
}
