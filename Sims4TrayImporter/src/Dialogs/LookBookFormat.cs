/*
 * Output formats for a look book, each numbered explicitly, with Default as 0.
 */
namespace Sims4TrayImporter.Dialogs
{
    public enum LookBookFormat
    {
        Default = 0,
        Xml = 1,
        Html = 2,
        Text = 3,
        Binary = 4
    }
}
