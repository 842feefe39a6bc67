namespace UIStyle.Wpf
{
    public static partial class Styles
    {

    }
}
