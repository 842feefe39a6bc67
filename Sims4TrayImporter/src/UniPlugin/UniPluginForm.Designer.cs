namespace Sims4TrayImporter.UniPlugin
{
  partial class UniPluginForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.webBrowser = new System.Windows.Forms.WebBrowser();
      this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
      this.miFile = new System.Windows.Forms.MenuItem();
      this.miEdit = new System.Windows.Forms.MenuItem();
      this.menuItem3 = new System.Windows.Forms.MenuItem();
      this.miRefresh = new System.Windows.Forms.MenuItem();
      this.menuItem6 = new System.Windows.Forms.MenuItem();
      this.miUseTable = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.miFontColor = new System.Windows.Forms.MenuItem();
      this.miJustifyText = new System.Windows.Forms.MenuItem();
      this.miPacksMode = new System.Windows.Forms.MenuItem();
      this.miPacksColumns = new System.Windows.Forms.MenuItem();
      this.miPacksRows = new System.Windows.Forms.MenuItem();
      this.miPacksOneRow = new System.Windows.Forms.MenuItem();
      this.menuItem4 = new System.Windows.Forms.MenuItem();
      this.miPacksSize24 = new System.Windows.Forms.MenuItem();
      this.miPacksSize32 = new System.Windows.Forms.MenuItem();
      this.miPacksSize50 = new System.Windows.Forms.MenuItem();
      this.miOptions = new System.Windows.Forms.MenuItem();
      this.miNoCC = new System.Windows.Forms.MenuItem();
      this.miMOO = new System.Windows.Forms.MenuItem();
      this.miHelp = new System.Windows.Forms.MenuItem();
      this.miShowHelp = new System.Windows.Forms.MenuItem();
      this.webHelp = new System.Windows.Forms.WebBrowser();
      this.SuspendLayout();
      // 
      // webBrowser
      // 
      this.webBrowser.AllowNavigation = false;
      this.webBrowser.AllowWebBrowserDrop = false;
      this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
      this.webBrowser.IsWebBrowserContextMenuEnabled = false;
      this.webBrowser.Location = new System.Drawing.Point(0, 0);
      this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowser.Name = "webBrowser";
      this.webBrowser.ScriptErrorsSuppressed = true;
      this.webBrowser.Size = new System.Drawing.Size(684, 511);
      this.webBrowser.TabIndex = 0;
      // 
      // mainMenu
      // 
      this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.miFile,
        this.miEdit,
        this.menuItem3,
        this.miRefresh,
        this.menuItem6,
        this.miPacksMode,
        this.miOptions,
        this.miHelp});
      // 
      // miFile
      // 
      this.miFile.Enabled = false;
      this.miFile.Index = 0;
      this.miFile.Text = "FICHIER";
      this.miFile.Visible = false;
      // 
      // miEdit
      // 
      this.miEdit.Enabled = false;
      this.miEdit.Index = 1;
      this.miEdit.Text = "MODIFIER";
      this.miEdit.Visible = false;
      // 
      // menuItem3
      // 
      this.menuItem3.Index = 2;
      this.menuItem3.Text = "AFFICHER";
      this.menuItem3.Visible = false;
      // 
      // miRefresh
      // 
      this.miRefresh.Index = 3;
      this.miRefresh.Text = "ACTUALISER";
      this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
      // 
      // menuItem6
      // 
      this.menuItem6.Enabled = false;
      this.menuItem6.Index = 4;
      this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.miUseTable,
        this.menuItem1,
        this.miFontColor,
        this.miJustifyText});
      this.menuItem6.Text = "MISE EN FORME";
      this.menuItem6.Visible = false;
      // 
      // miUseTable
      // 
      this.miUseTable.Checked = true;
      this.miUseTable.Index = 0;
      this.miUseTable.Text = "Tableau";
      this.miUseTable.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 1;
      this.menuItem1.Text = "-";
      // 
      // miFontColor
      // 
      this.miFontColor.Checked = true;
      this.miFontColor.Index = 2;
      this.miFontColor.Text = "Modifier la couleur du texte";
      this.miFontColor.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miJustifyText
      // 
      this.miJustifyText.Checked = true;
      this.miJustifyText.Index = 3;
      this.miJustifyText.Text = "Justifier les paragraphes";
      this.miJustifyText.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miPacksMode
      // 
      this.miPacksMode.Index = 5;
      this.miPacksMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.miPacksColumns,
        this.miPacksRows,
        this.miPacksOneRow,
        this.menuItem4,
        this.miPacksSize24,
        this.miPacksSize32,
        this.miPacksSize50});
      this.miPacksMode.Text = "PACKS";
      this.miPacksMode.Visible = false;
      // 
      // miPacksColumns
      // 
      this.miPacksColumns.Checked = true;
      this.miPacksColumns.Index = 0;
      this.miPacksColumns.RadioCheck = true;
      this.miPacksColumns.Text = "Colonnes";
      this.miPacksColumns.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miPacksRows
      // 
      this.miPacksRows.Index = 1;
      this.miPacksRows.RadioCheck = true;
      this.miPacksRows.Text = "Lignes";
      this.miPacksRows.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miPacksOneRow
      // 
      this.miPacksOneRow.Index = 2;
      this.miPacksOneRow.RadioCheck = true;
      this.miPacksOneRow.Text = "Une seule ligne";
      this.miPacksOneRow.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = 3;
      this.menuItem4.Text = "-";
      // 
      // miPacksSize24
      // 
      this.miPacksSize24.Checked = true;
      this.miPacksSize24.Index = 4;
      this.miPacksSize24.RadioCheck = true;
      this.miPacksSize24.Text = "24 x 24";
      this.miPacksSize24.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miPacksSize32
      // 
      this.miPacksSize32.Index = 5;
      this.miPacksSize32.RadioCheck = true;
      this.miPacksSize32.Text = "32 x 32";
      this.miPacksSize32.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miPacksSize50
      // 
      this.miPacksSize50.Index = 6;
      this.miPacksSize50.RadioCheck = true;
      this.miPacksSize50.Text = "50 x 50";
      this.miPacksSize50.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miOptions
      // 
      this.miOptions.Index = 6;
      this.miOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.miNoCC,
        this.miMOO});
      this.miOptions.Text = "OPTIONS";
      this.miOptions.Visible = false;
      // 
      // miNoCC
      // 
      this.miNoCC.Checked = true;
      this.miNoCC.Index = 0;
      this.miNoCC.Text = "Pas de contenu personnalisé";
      this.miNoCC.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miMOO
      // 
      this.miMOO.Index = 1;
      this.miMOO.Text = "Utilise « bb.MoveObjects on »";
      this.miMOO.Click += new System.EventHandler(this.miOptions_Click);
      // 
      // miHelp
      // 
      this.miHelp.Index = 7;
      this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
        this.miShowHelp});
      this.miHelp.Text = "AIDE";
      // 
      // miShowHelp
      // 
      this.miShowHelp.Index = 0;
      this.miShowHelp.Text = "Afficher l'aide";
      this.miShowHelp.Click += new System.EventHandler(this.miShowHelp_Click);
      // 
      // webHelp
      // 
      this.webHelp.AllowNavigation = false;
      this.webHelp.AllowWebBrowserDrop = false;
      this.webHelp.Dock = System.Windows.Forms.DockStyle.Fill;
      this.webHelp.IsWebBrowserContextMenuEnabled = false;
      this.webHelp.Location = new System.Drawing.Point(0, 0);
      this.webHelp.MinimumSize = new System.Drawing.Size(20, 20);
      this.webHelp.Name = "webHelp";
      this.webHelp.ScriptErrorsSuppressed = true;
      this.webHelp.Size = new System.Drawing.Size(684, 511);
      this.webHelp.TabIndex = 1;
      this.webHelp.Visible = false;
      this.webHelp.WebBrowserShortcutsEnabled = false;
      // 
      // UniPluginForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(684, 511);
      this.Controls.Add(this.webHelp);
      this.Controls.Add(this.webBrowser);
      this.Menu = this.mainMenu;
      this.MinimumSize = new System.Drawing.Size(700, 550);
      this.Name = "UniPluginForm";
      this.ShowIcon = false;
      this.Text = "UniPlugin";
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.WebBrowser webBrowser;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem miFile;
    private System.Windows.Forms.MenuItem miEdit;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem miRefresh;
    private System.Windows.Forms.MenuItem miOptions;
    private System.Windows.Forms.MenuItem menuItem6;
    private System.Windows.Forms.MenuItem miUseTable;
    private System.Windows.Forms.MenuItem miFontColor;
    private System.Windows.Forms.MenuItem miNoCC;
    private System.Windows.Forms.MenuItem miMOO;
    private System.Windows.Forms.MenuItem miHelp;
    private System.Windows.Forms.MenuItem miPacksMode;
    private System.Windows.Forms.MenuItem miPacksColumns;
    private System.Windows.Forms.MenuItem miPacksRows;
    private System.Windows.Forms.MenuItem miPacksOneRow;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem miPacksSize24;
    private System.Windows.Forms.MenuItem miPacksSize32;
    private System.Windows.Forms.MenuItem miPacksSize50;
    private System.Windows.Forms.MenuItem miJustifyText;
    private System.Windows.Forms.WebBrowser webHelp;
    private System.Windows.Forms.MenuItem miShowHelp;
  }
}
