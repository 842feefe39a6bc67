using System.Collections.Generic;

namespace SeldaZa.IO
{
    /// <summary>
    /// Natural-order file name comparer. The comparison is the one of
    /// 017_Sims4UserData/src/FilenameComparer.cs, which this project compiles in.
    /// </summary>
    public class FilenameComparer : IComparer<string>
    {
        private static FilenameComparer comparer;

        public static FilenameComparer Comparer => comparer ?? (comparer = new FilenameComparer());

        public int Compare(string x, string y)
        {
            return Sims4.UserData.FilenameComparer.Comparer.Compare(x, y);
        }
    }
}
