// Stand-in for Eto.Wpf's grid control (Eto.Wpf.dll from Eto.Platform.Wpf, not served by any registry):
// only the type UIStyle's WPF variant casts to. It is WPF's own DataGrid, as in Eto.
namespace Eto.Wpf.Forms.Controls
{
    public class EtoDataGrid : System.Windows.Controls.DataGrid
    {
    }
}
