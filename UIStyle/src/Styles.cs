namespace UIStyle
{
    public static partial class Styles
    {
    }
}
