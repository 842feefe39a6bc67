namespace UIStyle.Mac
{
    public static partial class Styles
    {

    }
}
