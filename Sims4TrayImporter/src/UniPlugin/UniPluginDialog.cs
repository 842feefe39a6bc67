/*
 * Holds the tray item to show and opens a modal UniPluginForm, which reads that item back through
 * this dialog object.
 */
using System.Windows.Forms;
using Sims4.UserData;

namespace Sims4TrayImporter.UniPlugin
{
  /// <summary>
  /// 明示的なインスタンス化が必要なダイアログ
  /// </summary>
  public class UniPluginDialog
  {
    public TrayItem TrayItem { get; set; }

    public void ShowDialog(IWin32Window owner)
    {
      UniPluginForm frmResult = new UniPluginForm(this);
      frmResult.ShowDialog(owner);
    }
  }
}
