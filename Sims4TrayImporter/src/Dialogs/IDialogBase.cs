/*
 * Two dialog contracts. One returns its result from ShowDialog; the other returns a separate value
 * and exposes the result through DialogResult or an out parameter.
 */
namespace Sims4TrayImporter.Dialogs
{
    internal interface IDialogBase<TResult>
    {
        TResult DialogResult { get; }
        TResult ShowDialog(System.Windows.Forms.IWin32Window owner);
    }

    internal interface IDialogBase<TResult, TReturn>
    {
        TResult DialogResult { get; }
        TReturn ShowDialog(System.Windows.Forms.IWin32Window owner);
        TReturn ShowDialog(System.Windows.Forms.IWin32Window owner, out TResult dialogResult);
    }
}
