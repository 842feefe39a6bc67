/*
 * Builds an HTML page for the dialog's tray item by putting UniPlugin.CreateDoc output into an
 * embedded template, and shows it in a WebBrowser. The formatting options come from the check
 * states of menu items, and changing an option rebuilds the page. A uniPluginObject is exposed to
 * the page script and raises events back into the form: one shows the help page, and one asks the
 * form to rewrite the clipboard's HTML. The help page loads once into a second browser shown over
 * the main one, and its own script object can switch the main page's view. The clipboard rewrite
 * trims the HTML clipboard data to its fragment, replaces its style block and recomputes the
 * header's byte offsets.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sims4.UserData;
using SeldaZa.Utils;

namespace Sims4TrayImporter.UniPlugin
{
  internal partial class UniPluginForm : Form
  {
    /// <summary>
    /// Supplies the TrayItem each time LoadDocument rebuilds the page.
    /// </summary>
    private UniPluginDialog dialog;
    /// <summary>
    /// Set only after the help page has been written, so a failed load is tried again the next time
    /// help is shown.
    /// </summary>
    private bool isHelpLoaded = false;

    public UniPluginForm(UniPluginDialog dlg)
    {
      InitializeComponent();

      dialog = dlg;

      // The designer turns the browser's context menu off; turning it back on lets
      // Document_ContextMenuShowing decide for each element.
      webBrowser.IsWebBrowserContextMenuEnabled = true;
      webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;

      this.Menu = null;
      this.Text = "Partager sur L'UniverSims";
    }

    
    private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      // Removing before adding keeps a single subscription if DocumentCompleted fires more than
      // once for the same document.
      webBrowser.Document.ContextMenuShowing -= Document_ContextMenuShowing;
      webBrowser.Document.ContextMenuShowing += Document_ContextMenuShowing;
    }

    private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
    {
      // The native menu stays for textareas and for divs whose class list contains "textbox";
      // everything else is blocked by ReturnValue = false.
      if ("TEXTAREA" == webBrowser.Document.ActiveElement.TagName)
      {
        return;
      }
      // Classes are split on spaces, so "box textbox" matches but "textboxes" does not.
      if ("DIV" == webBrowser.Document.ActiveElement.TagName 
        && webBrowser.Document.ActiveElement.GetAttribute("className").Split(' ').Contains("textbox"))
      {
        return;
      }
      e.ReturnValue = false;
    }


    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      LoadDocument();
    }

    private void LoadDocument()
    {
      // Clears the previous script object before the page is rebuilt.
      webBrowser.ObjectForScripting = null;

      if (webBrowser.Document == null)
      {
        // Navigating to about:blank gives the browser a Document that can then be cleared with
        // OpenNew.
        webBrowser.Navigate("about:blank");
      }

      webBrowser.Document?.OpenNew(false);
      string content;
      using (Stream s = ManifestResourceHelper.GetManifestResource("uniPlugin-6.html"))
      using (StreamReader sr = new StreamReader(s, Encoding.UTF8))
      {
        content = sr.ReadToEnd();
      }

      UniPlugin plugin = new UniPlugin();
      plugin.MooEnabled = this.miMOO.Checked;
      plugin.NoCC = this.miNoCC.Checked;
      plugin.UseTableFormat = this.miUseTable.Checked;
      plugin.ChangeFontColor = this.miFontColor.Checked;
      plugin.JustifyText = this.miJustifyText.Checked;
      // Columns gives 0 and Rows gives 1; any other state, including nothing checked, gives 2.
      // Size follows the same pattern: 24 gives 0, 32 gives 1, otherwise 2.
      plugin.PacksDisplayMode = 
        this.miPacksColumns.Checked ? 0 : 
          this.miPacksRows.Checked ? 1 : 2;
      plugin.PacksDisplaySize = 
        this.miPacksSize24.Checked ? 0 :
          this.miPacksSize32.Checked ? 1 : 2;
      var docContent = plugin.CreateDoc(dialog.TrayItem);
      // The template marks the insertion point with "{$content}".
      var html = content.Replace("{$content}", docContent);

      uniPluginObject obj;
      // If the script object cannot be created, the page still loads without one.
      try
      {
        // IsTeamMember is read after CreateDoc has run.
        obj = new uniPluginObject { IsTeamMember = plugin.IsTeamMember };
        obj.ShowHelpClick += Obj_ShowHelpClick;
        obj.ClipboardUpdated += Obj_ClipboardUpdated;
      }
      catch
      {
        obj = null;
      }
      webBrowser.ObjectForScripting = obj;

      // Mono's WebBrowser has no engine, so no Document even after Navigate: the page goes in as DocumentText.
      if (webBrowser.Document == null)
      {
        webBrowser.DocumentText = html;
        return;
      }
      webBrowser.Document.Write(html);
      webBrowser.Refresh();
    }

    private void Obj_ShowHelpClick(object sender, EventArgs e)
    {
      ShowHelp(true);
    }

    private void miRefresh_Click(object sender, EventArgs e)
    {
      LoadDocument();
    }

    /// <summary>
    /// Items with RadioCheck work as two groups of three under PACKS: layout at indices 0-2 and
    /// size at 4-6, with index 3 a separator. For example, clicking index 5 clears indices 4 and 6.
    /// Clicking an item that is already checked does nothing; other items toggle.
    /// </summary>
    private void miOptions_Click(object sender, EventArgs e)
    {
      var item = sender as MenuItem;
      bool isActived = item.Checked;

      if (item.RadioCheck)
      {
        if (isActived)
        {
          return;
        }
        var parentMenu = item.Parent;
        int start = item.Index > 3 ? 4 : 0;
        int end = start + 3;
        for (int i = start; i < end; i++)
        {
          var subItem = parentMenu.MenuItems[i];
          if (subItem != item)
          {
            subItem.Checked = false;
          }
        }
      }

      item.Checked = !isActived;
      // Every option change rebuilds the page with the new settings.
      LoadDocument();
    }

    private void miShowHelp_Click(object sender, EventArgs e)
    {
      var item = sender as MenuItem;
      ShowHelp(!item.Checked);
    }

    /// <summary>
    /// Acts only when the requested state differs from the current one. Refresh is disabled while
    /// the help page covers the main browser.
    /// </summary>
    private void ShowHelp(bool visible)
    {
      var item = this.miShowHelp;
      if (item.Checked != visible)
      {
        if (visible)
        {
          LoadHelpDocument();

          item.Checked = true;
          webHelp.Visible = true;
          miRefresh.Enabled = false;
        }
        else
        {
          item.Checked = false;
          webHelp.Visible = false;
          miRefresh.Enabled = true;

        }
      }
    }

    /// <summary>
    /// Any failure is swallowed and leaves isHelpLoaded false.
    /// </summary>
    private void LoadHelpDocument()
    {
      if (isHelpLoaded)
      {
        return;
      }

      try
      {
        if (webHelp.Document == null)
        {
          webHelp.Navigate("about:blank");
        }

        webHelp.Document.OpenNew(false);

        string content;
        using (Stream s = ManifestResourceHelper.GetManifestResource("uniPlugin-Guide.html"))
        using (StreamReader sr = new StreamReader(s, Encoding.UTF8))
        {
          content = sr.ReadToEnd();
        }

        var obj = new uniPluginObject();
        obj.SwitchViewClick += Obj_SwitchViewClick;
        webHelp.ObjectForScripting = obj;

        webHelp.Document.Write(content);
        webHelp.Refresh();

        isHelpLoaded = true;
      }
      catch { }
    }

    /// <summary>
    /// Asks the main page's script to switch to the named view, ignoring script errors, and hides
    /// help either way.
    /// </summary>
    private void Obj_SwitchViewClick(object sender, uniPluginObject.SwitchViewClickEventArg e)
    {
      try
      {
        webBrowser.Document.InvokeScript("switchViewByName", new object[] { e.Name });
      }
      catch { }
      ShowHelp(false);
    }

    private void Obj_ClipboardUpdated(object sender, EventArgs e)
    {
      UpdateClipboard();
    }

    private void UpdateClipboard()
    {
      /*
                       ヘッダー部 (239byte / 0-default)

Version:1.0
StartHTML:000000239
EndHTML:000002153
StartFragment:000002119
EndFragment:000002137
<html ...>
..
　<body ...>
　　<!--StartFragment-->

██████████<<コードをコピーしてね?>>██████████

　　<!--EndFragment-->
　</body>
</html>
*/
      try
      {
        // Works on the HTML clipboard text; if it is empty or lacks a marker, the clipboard is
        // left as it was.
        string html = Clipboard.GetData(DataFormats.Html) as string;

        if (string.IsNullOrWhiteSpace(html))
        {
          return;
        }

        // <BODY>と<!--StartFragment-->の間を削除し、
        // BODYタグにクラスとスタイルを追加
        int start, end;
        // Tag matching is case-sensitive, so only uppercase tags like these are found.
        if (!GetHtmlPartPosition(html, "<BODY>", "<!--StartFragment-->", out start, out end))
        {
          return;
        }
        html = html.Remove(start, end - start);
        // start is just past "<BODY>", so start - 1 is its '>', and the attributes go inside the
        // tag: "<BODY class=... style=...>".
        html = html.Insert(start - 1, " class=\"ipsType_richtext\" style=\"width:0;height:0;display:block;\"");

        if (!GetHtmlPartPosition(html, "<!--EndFragment-->", "</BODY>", out start, out end))
        {
          return;
        }
        // Drops everything between the end of the fragment and </BODY>.
        html = html.Remove(start, end - start);

        // HTML<STYLE>間のHTMLコードの位置を特定し、スタイルを上書き
        if (!GetHtmlPartPosition(html, "<STYLE>", "</STYLE>", out start, out end))
        {
          return;
        }
        string style = Environment.NewLine + string.Join(Environment.NewLine, new string[]
        {
          "      html,body{padding:0;margin:0;}",
          "      *{box-sizing:border-box;}",
          "      html{font-size:10pt;}",
          "      body{height:100%; width:100%; background:#525252;overflow:hidden;}",
          "      body{font-family:Tahoma,sans-serif; color:#666666;}",
          "      p{font-size:13px;}",
          "      a{color:rgb(49,49,49); text-decoration:underline;}",
          "      img{border:1px solid #E2E2E2;padding:1px;border-color:rgba(0,0,0,0.12);vertical-align:middle;}",
          "      string{font-weight:bold;}",
          "      ",
          "      .ipsBox{background-color:#fbfbfb; max-width:981px; position:relative; padding:15px; margin-left:auto; margin-right:auto;}",
          "      .ipsType_richtext{line-height:1.5em; word-wrap:break-word; -ms-hyphens:auto; hyphens:auto; color:#666666;}",
          "      .ipsType_richtext p:not([class]){margin-top:0; margin-bottom:0;}",
          "      .ipsType_richtext > p:last-child{margin-bottom:0;}",
          "      .ipsType_richtext > br {line-height:3em;}",
          "      .ipsType_richtext > br:nth-of-type(1) {line-height:1em;}",
          "      .ipsType_richtext > br:nth-of-type(2) {line-height:1em;}",
          "      .ipsType_richtext > br + br {line-height:1.5em;}",
          "      .ipsType_richtext.hidden{display:none;}",
          "      .ipsBox.hidden{display:none;}",
        }) + Environment.NewLine;
        // Replaces the whole contents of the first STYLE element.
        html = html.Remove(start, end - start);
        html = html.Insert(start, style);

        // ヘッダー情報を更新
        html = UpdateFragmentPosition(html, "StartHTML:", ToByteOffset(html, html.IndexOf("<!DOCTYPE HTML>")));
        html = UpdateFragmentPosition(html, "EndHTML:", ToByteOffset(html, html.Length));

        string fragmentStart = "<!--StartFragment-->";
        int idxFragmentStart = html.IndexOf(fragmentStart);
        if (idxFragmentStart > -1)
        {
          // StartFragment points just after its marker, while EndFragment points at the start of
          // its own marker.
          idxFragmentStart += fragmentStart.Length;
        }

        string fragmentEnd = "<!--EndFragment-->";
        int idxFragmentEnd = html.IndexOf(fragmentEnd);

        idxFragmentStart = ToByteOffset(html, idxFragmentStart);
        idxFragmentEnd = ToByteOffset(html, idxFragmentEnd);
        html = UpdateFragmentPosition(html, "StartFragment:", idxFragmentStart);
        html = UpdateFragmentPosition(html, "EndFragment:", idxFragmentEnd);
        // The selection fields change only if the header contains them.
        html = UpdateFragmentPosition(html, "StartSelection:", idxFragmentStart);
        html = UpdateFragmentPosition(html, "EndSelection:", idxFragmentEnd);

        // Copies every other clipboard format as it was and swaps in only the rewritten HTML.
        DataObject dataObject = new DataObject();
        IDataObject origObject = Clipboard.GetDataObject();
        foreach (var format in origObject.GetFormats())
        {
          if (format == DataFormats.Html)
          {
            dataObject.SetData(DataFormats.Html, html);
          }
          else
          {
            object data = origObject.GetData(format);
            dataObject.SetData(format, data);
          }
        }
        Clipboard.SetDataObject(dataObject);
      }
      catch
      { }
    }

    /// <summary>
    /// Sets start just after name1 and end at the first name2 from there. For
    /// "&lt;A&gt;xy&lt;B&gt;" with names "&lt;A&gt;" and "&lt;B&gt;", start is 3 and end is 5.
    /// Returns false if either name is missing.
    /// </summary>
    private bool GetHtmlPartPosition(string s, string name1, string name2, out int start, out int end)
    {
      start = s.IndexOf(name1);
      end = -1;
      if (start != -1)
      {
        start += name1.Length;
        end = s.IndexOf(name2, start);
        if (end == -1)
        {
          // 終了タグが見つからなかったら中断
          return false;
        }
      }
      else
      {
        // 開始タグが見つからなかったら中断
        return false;
      }

      return true;
    }
    
    /// <summary>
    /// Expects exactly nine digits after name and overwrites them; for example, 239 becomes
    /// "000000239" and -1 becomes 0. If name is absent, the text is returned unchanged.
    /// </summary>
    private string UpdateFragmentPosition(string s, string name, int value)
    {
      int start = s.IndexOf(name);
      if (start != -1)
      {
        start += name.Length;
        int end = start + 9;
        if (value == -1)
        {
          value = 0;
        }
        return ReplaceHtmlPart(s, start, end, value.ToString("000000000"));
      }
      return s;
    }

    /// <summary>
    /// For example, in "aé&lt;" index 2 becomes 3, because "é" takes two bytes.
    /// </summary>
    private static int ToByteOffset(string s, int index)
    {
      // Header offsets count UTF-8 bytes; -1 (not found) is kept as is.
      return index < 0 ? index : Encoding.UTF8.GetByteCount(s.Substring(0, index));
    }

    /// <summary>
    /// Replaces the range [start, end) with content, leaving s unchanged if either bound is -1.
    /// </summary>
    private string ReplaceHtmlPart(string s, int start, int end, string content)
    {
      if (start != -1 && end != -1)
      {
        return s.Remove(start, end - start).Insert(start, content);
      }
      return s;
    }
  }
}
