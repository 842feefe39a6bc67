/*
 * Shows a web view on the main window and falls back to a built-in offline page when loading
 * fails. The web loader reports either a loaded document or a cancelled one. The handlers then put
 * the fetched HTML or the filled-in offline template into the current web view, and they count
 * loads so only the first unsuccessful one switches the display to page 1. ToggleWebViewLite swaps
 * between the web view and the content list, and the mask methods lay a transparent panel over the
 * web view that disappears once the pointer enters it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sims4TrayImporter.Controls;

namespace Sims4TrayImporter
{
    internal partial class MainForm : FormEx, Controls.IUpdateLocale
    {
        /// <summary>
        /// Returns the offline page template. The {$fontsize}, {$title}, {$message} and {$retry}
        /// placeholders are replaced by WebLoader_DocumentCancelled. The page blocks Ctrl-key and
        /// Ctrl-wheel zoom, and its retry link calls Refresh on the host through window.external
        /// when that exists, or else through the WebView2 bridge object.
        /// </summary>
        private string GetOfflineHtml()
        {
            // Note: note that these urls are JavaScript calls on the host application:
            //   chrome.webview.hostObjects.<name>

            return @"<!DOCTYPE html><html xmlns='http://www.w3.org/1999/xhtml'><head><meta charset='utf-8'><meta http-equiv='X-UA-Compatible' content='IE=edge'><meta name='viewport' content='user-scalable=no, width=device-width, height=device-height, initial-scale=1, minimum-scale=1, maximum-scale=1'><style>body{--edge-text-blue-hover:#0070C6; --edge-text-blue-rest:#0061AB; --edge-text-blue-pressed:#1081D7;} body{-ms-content-zooming:none;-ms-scroll-rails:none;user-select:none;} body{margin:0;padding:0;border:0;color:#999;overflow:hidden;font-family:Segoe UI,Tahoma,Arial;font-size:{$fontsize}pt;position:absolute;left:0;right:0;top:0;bottom:0;box-sizing:border-box;text-align:center;cursor:default;} a{color:var(--edge-text-blue-rest); text-decoration:none; border-bottom:1px solid currentColor;} a:hover{color: var(--edge-text-blue-hover);} .no-select{-webkit-touch-callout:none;-webkit-user-select:none;-khtml-user-select:none;-moz-user-select:none;-ms-user-select:none;user-select:none;} .table{display:table;text-align:center;vertical-align:middle;width:100%;height:100%;position:relative;} .cell{display:table-cell;vertical-align:middle;width:100%;height:100%;} .cell>*{vertical-align:auto; text-align:left;} #messageBox{white-space:nowrap;} #messageBox>*{white-space:normal;} #messageBox{/*background:#ccc;*/padding:10px;display:inline-block;} #messageBox .message-content{display:inline-block;position:relative;left:0;top:0;} #messageBox .message-title{font-size:larger;color:#666;/*line-height:8pt;margin-bottom:6px;*/white-space:nowrap;} #messageBox .message-text{/*font-size:smaller;*/margin-top:0.5em;} #messageBox ul,#messageBox ol{padding-left:20px;} #messageBox .message-icon{width:72px; height:72px; content:url('data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj4KPHBhdGggZD0iTTEwIDJDOS4wMzc2OSAyIDguMjgwMjcgMi4yNDIwMyA3LjY5NDY5IDIuNjQxNzFDNy4xMTIxNSAzLjAzOTMyIDYuNzMxODQgMy41NzA4NSA2LjQ4NDQxIDQuMTAxMDZDNi4xNTQ0NyA0LjgwODA2IDYuMDQ5MjUgNS41Mzg5MiA2LjAxNTcgNi4wMTcyN0M1LjM2ODUgNi4wNjUwOCA0LjcwNTUgNi4yMjA0MSA0LjE2MDE1IDYuNTgzOTdDMy40NDE1NSA3LjA2MzA0IDMgNy44NTQzNSAzIDlDMyAxMC4xNDU3IDMuNDQxNTUgMTAuOTM3IDQuMTYwMTUgMTEuNDE2QzQuODQyOTcgMTEuODcxMiA1LjcxMDI0IDEyIDYuNSAxMkgxMy41QzE0LjI4MTMgMTIgMTUuMTUwNyAxMS44ODg0IDE1LjgzNjEgMTEuNDQwMkMxNi41NjE3IDEwLjk2NTkgMTcgMTAuMTY5OSAxNyA5QzE3IDcuODU0MzUgMTYuNTU4NSA3LjA2MzA0IDE1LjgzOTkgNi41ODM5N0MxNS4yOTQ1IDYuMjIwNDEgMTQuNjMxNSA2LjA2NTA4IDEzLjk4NDMgNi4wMTcyN0MxMy45NTA4IDUuNTM4OTIgMTMuODQ1NSA0LjgwODA2IDEzLjUxNTYgNC4xMDEwNkMxMy4yNjgyIDMuNTcwODUgMTIuODg3OCAzLjAzOTMyIDEyLjMwNTMgMi42NDE3MUMxMS43MTk3IDIuMjQyMDMgMTAuOTYyMyAyIDEwIDJaTTcgNi41QzcgNi4yNTY4NyA3LjAwMzI1IDUuMzUzOTYgNy4zOTA1OSA0LjUyMzk0QzcuNTgwNjYgNC4xMTY2NSA3Ljg1NjYgMy43NDE5MyA4LjI1ODQzIDMuNDY3NjZDOC42NTcyMyAzLjE5NTQ3IDkuMjEyMzEgMyAxMCAzQzEwLjc4NzcgMyAxMS4zNDI4IDMuMTk1NDcgMTEuNzQxNiAzLjQ2NzY2QzEyLjE0MzQgMy43NDE5MyAxMi40MTkzIDQuMTE2NjUgMTIuNjA5NCA0LjUyMzk0QzEyLjk5NjcgNS4zNTM5NiAxMyA2LjI1Njg3IDEzIDYuNUMxMyA2Ljc3NjE0IDEzLjIyMzkgNyAxMy41IDdDMTQuMjEwMiA3IDE0Ljg0MyA3LjEyMTI0IDE1LjI4NTEgNy40MTYwM0MxNS42OTE1IDcuNjg2OTYgMTYgOC4xNDU2NSAxNiA5QzE2IDkuODg3OTkgMTUuNjg4MyAxMC4zNDIxIDE1LjI4ODkgMTAuNjAzMkMxNC44NDkzIDEwLjg5MDYgMTQuMjE4NyAxMSAxMy41IDExSDYuNUM1Ljc4OTc2IDExIDUuMTU3MDMgMTAuODc4OCA0LjcxNDg1IDEwLjU4NEM0LjMwODQ1IDEwLjMxMyA0IDkuODU0MzUgNCA5QzQgOC4xNDU2NSA0LjMwODQ1IDcuNjg2OTYgNC43MTQ4NSA3LjQxNjAzQzUuMTU3MDMgNy4xMjEyNCA1Ljc4OTc2IDcgNi41IDdDNi43NzYxNCA3IDcgNi43NzYxNCA3IDYuNVoiIGZpbGw9IiMyMTIxMjEiLz4KPHBhdGggZD0iTTggMTdDOS4xMDQ1NyAxNyAxMCAxNi4xMDQ2IDEwIDE1QzEwIDEzLjg5NTQgOS4xMDQ1NyAxMyA4IDEzQzYuODk1NDMgMTMgNiAxMy44OTU0IDYgMTVDNiAxNi4xMDQ2IDYuODk1NDMgMTcgOCAxN1pNOCAxNkM3LjQ0NzcyIDE2IDcgMTUuNTUyMyA3IDE1QzcgMTQuNDQ3NyA3LjQ0NzcyIDE0IDggMTRDOC41NTIyOCAxNCA5IDE0LjQ0NzcgOSAxNUM5IDE1LjU1MjMgOC41NTIyOCAxNiA4IDE2WiIgZmlsbD0iIzIxMjEyMSIvPgo8cGF0aCBkPSJNMy41IDE4QzQuMzI4NDMgMTggNSAxNy4zMjg0IDUgMTYuNUM1IDE1LjY3MTYgNC4zMjg0MyAxNSAzLjUgMTVDMi42NzE1NyAxNSAyIDE1LjY3MTYgMiAxNi41QzIgMTcuMzI4NCAyLjY3MTU3IDE4IDMuNSAxOFpNMy41IDE3QzMuMjIzODYgMTcgMyAxNi43NzYxIDMgMTYuNUMzIDE2LjIyMzkgMy4yMjM4NiAxNiAzLjUgMTZDMy43NzYxNCAxNiA0IDE2LjIyMzkgNCAxNi41QzQgMTYuNzc2MSAzLjc3NjE0IDE3IDMuNSAxN1oiIGZpbGw9IiMyMTIxMjEiLz4KPC9zdmc+Cg'); margin-left:-8px; margin-bottom:1em; filter:brightness(3);}</style></head><body><div class='main table'><div class='cell'><div id='messageBox' class='message'><div class='message-content'><div class='message-icon'></div><div class='message-title'>{$title}</div><div class='message-text'>{$message}</div><ul class='message-text'><li><a id='refresh' href='#refresh' onclick='return onrefreshclick();'>{$retry}</a></li></ul></div></div></div></div><script type='text/javascript'>document.body.onkeydown=onzoomkey; document.body.onmousewheel=onzoomwheel; function onzoomkey(e) { e = window.e || e; if (e.ctrlKey && (e.keyCode == 107 || e.keyCode == 109 || e.keyCode == 187 || e.keyCode == 189)) { e.preventDefault ? e.preventDefault() : (e.returnValue = false); } } function onzoomwheel(e) { if (e.ctrlKey) { e.cancelBubble = true; e.preventDefault ? e.preventDefault() : (e.returnValue = false); return false; } } async function onrefreshclick(e) {try {if (window.external.Refresh != undefined) {window.external.Refresh();} else {const bridge=chrome.webview.hostObjects.bridge;await bridge.Refresh(); }} catch(ex) {} return false;} document.querySelectorAll('A').forEach((link) => {link.draggable=false;});</script></body></html>";
        }

        /// <summary>
        /// Handles a cancelled or failed web load. It turns off a view opened for the app start,
        /// shows the offline page, and on the first such event switches to page 1.
        /// </summary>
        private void WebLoader_DocumentCancelled(object sender, EventArgs e)
        {
            try
            {
                // If the app-start view was showing, the flag is cleared and the content list is
                // brought back.
                if (webLoader?.AppStarted ?? false)
                {
                    webLoader.AppStarted = false;
                    ToggleWebViewLite(false);
                }
                if (CurrentWebView != null)
                {
                    var html = GetOfflineHtml();
                    // The font size is the form font rounded up, for example 8.25 pt gives 9. Any
                    // comma is turned into a dot so CSS can read the number in every culture.
                    html = html.Replace("{$fontsize}", Math.Ceiling(this.Font.SizeInPoints).ToString().Replace(',', '.'));
                    // The localized texts are HTML-encoded so that markup characters in a
                    // translation cannot break the page.
                    html = html.Replace("{$title}", System.Net.WebUtility.HtmlEncode(StringsLocale.Web_OfflineTitle));
                    html = html.Replace("{$message}", System.Net.WebUtility.HtmlEncode(StringsLocale.Web_OfflineMessage));
                    html = html.Replace("{$retry}", System.Net.WebUtility.HtmlEncode(StringsLocale.Web_OfflineRetry));
                    LoadDocumentText(html);
                }
            }
            catch { }

            // Only the first load event can switch pages. The counter grows even when building the
            // page threw.
            if (webLoaderLoadCounter == 0)
            {
                SetDisplayPage(1);
            }
            webLoaderLoadCounter++;
        }

        /// <summary>
        /// Shows the fetched HTML when a web view exists and the loader reports the document as
        /// loaded.
        /// </summary>
        private void WebLoader_DocumentLoaded(object sender, EventArgs e)
        {
            bool ok = false;
            try
            {
                if (CurrentWebView != null && webLoader.IsDocumentLoaded)
                {
                    LoadDocumentText(webLoader.DocumentText);
                    ok = true;
                }
            }
            catch { }

            // A failed first load falls back to page 1, just like a cancelled one. Later events
            // never switch pages.
            if (!ok && webLoaderLoadCounter == 0)
            {
                SetDisplayPage(1);
            }
            webLoaderLoadCounter++;
        }

        /// <summary>
        /// Switches between the web view and the content list. Showing the web view clears the list
        /// selection and the general view's item. Hiding it restores the selection when one was
        /// recorded, and in list mode shows the list container again.
        /// </summary>
        private void ToggleWebViewLite(bool show = true, bool fromAppStarted = false)
        {
            var view = CurrentView;
            var webView = CurrentWebView;
            if (show)
            {
                if (fromAppStarted)
                {
                    // At app start, the container stays visible next to the web view except in
                    // list mode.
                    viewContainer.Visible = (view.ViewMode != ContentListViewMode.List);
                }
                if (view.SelectedIndex != -1)
                {
                    view.SelectedIndex = -1;
                    generalView.SelectedItem = null;
                }
                webView.Visible = true;
            }
            else
            {
                if (_selectedIndex != -1) view.RestoreSelection();
                webView.Visible = false;
                if (view.ViewMode == ContentListViewMode.List)
                {
                    viewContainer.Visible = true;
                    viewContainer.Enabled = (mCommonCache.SelectedIndex != 1);
                }
                webView.Visible = false;
            }
        }

        /// <summary>
        /// Lays a transparent panel over the visible web view. The panel is created once and hides
        /// itself when the mouse enters it. When the web view is hidden, nothing happens.
        /// </summary>
        private void ShowWebViewMask()
        {
            if (CurrentWebView.Visible)
            {
                if (maskPanel == null)
                {
                    // Filling the whole web view, the panel covers it completely until it is
                    // hidden.
                    maskPanel = new Controls.TransparentPanel
                    {
                        Visible = false,
                        Dock = DockStyle.Fill
                    };

                    CurrentWebView.Controls.Add(maskPanel);
                    maskPanel.BringToFront();
                    maskPanel.MouseEnter += (object s, EventArgs ev) =>
                    {
                        maskPanel.Visible = false;
                    };
                }
                // The web view in use can change, for example between list and tile views. In that
                // case the existing panel is detached from its old parent and re-added to the
                // current web view, on top of its other controls.
                if (maskPanel.Parent != CurrentWebView)
                {
                    maskPanel.Visible = false;
                    if (maskPanel.Parent != null)
                    {
                        maskPanel.Parent.Controls.Remove(maskPanel);
                    }
                    // After removal the panel has no parent, so it is always re-added here to the
                    // current web view.
                    if (maskPanel.Parent == null)
                    {
                        CurrentWebView.Controls.Add(maskPanel);
                        maskPanel.BringToFront();
                    }
                }
                if (!maskPanel.Visible)
                {
                    maskPanel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Does nothing when the mask panel was never created.
        /// </summary>
        private void HideWebViewMask()
        {
            if (maskPanel != null)
            {
                maskPanel.Visible = false;
            }
        }

        private void ToggleWebViewVisibilities(bool showWebView1, bool showWebView2)
        {
        }
    }
}
