namespace UIStyle.WinForms
{
    public static partial class Styles
    {

    }
}
