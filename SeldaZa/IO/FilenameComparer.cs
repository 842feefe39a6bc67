/*
 * Orders strings as file names in natural order: runs of digits compare by numeric value, runs of
 * whitespace count as equal however long, and other characters compare one by one after invariant
 * lower-casing. Compare walks both strings with separate indices because digit and whitespace runs
 * can differ in length between them, and a shared instance is created on first access through
 * Comparer.
 */
namespace SeldaZa.IO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class FilenameComparer : IComparer<string>
    {
        private static FilenameComparer comparer;


        public static FilenameComparer Comparer
        {
            get
            {
                // Created on first read and reused afterwards.
                if(comparer == null)
                {
                    comparer = new FilenameComparer();
                }
                return comparer;
            }
        }


        public int Compare(string x, string y)
        {
            if(x == y)
            {
                return 0;
            }
            // Null sorts before any non-null string.
            if(x == null)
            {
                return -1;
            }
            if(y == null)
            {
                return 1;
            }
            int xLength = x.Length;
            int yLength = y.Length;
            int xIndex = 0;
            int yIndex = 0;
            if(xLength > 0)
            {
                int result = 0;
                while(xIndex < xLength && yIndex < yLength)
                {
                    // Whitespace runs are skipped only when both sides are at whitespace, so "a
                    // b" and "a b" compare equal; whitespace against another character is compared
                    // as a character.
                    if(char.IsWhiteSpace(x[xIndex]) && char.IsWhiteSpace(y[yIndex]))
                    {
                        xIndex++;
                        yIndex++;
                        while(((xIndex < xLength) && char.IsWhiteSpace(x[xIndex])))
                        {
                            xIndex++;
                        }
                        while(((yIndex < yLength) && char.IsWhiteSpace(y[yIndex])))
                        {
                            yIndex++;
                        }
                        continue;
                    }
                    if(char.IsNumber(x[xIndex]))
                    {
                        if(!char.IsNumber(y[yIndex]))
                        {
                            // A digit against a non-digit compares their lower-cased characters
                            // ordinally, e.g. '5' before 'a'.
                            return CultureInfo.InvariantCulture.TextInfo.ToLower(x[xIndex]).CompareTo(CultureInfo.InvariantCulture.TextInfo.ToLower(y[yIndex]));
                        }
                        int xEnd = xIndex;
                        int yEnd = yIndex;
                        while(((xEnd < xLength) && char.IsNumber(x[xEnd])))
                        {
                            xEnd++;
                        }
                        while(((yEnd < yLength) && char.IsNumber(y[yEnd])))
                        {
                            yEnd++;
                        }
                        // Digit runs compare by length once leading zeros are dropped, then
                        // digit by digit, so runs of any length are handled.
                        string xNumber = x.Substring(xIndex, xEnd - xIndex).TrimStart('0');
                        // An all-zero run trims to empty, so "0" and "00" are equal and "file01"
                        // ties with "file1" at this point; "file9" sorts before "file10" since "9"
                        // is shorter than "10".
                        string yNumber = y.Substring(yIndex, yEnd - yIndex).TrimStart('0');
                        result = xNumber.Length.CompareTo(yNumber.Length);
                        if(result == 0)
                        {
                            result = string.CompareOrdinal(xNumber, yNumber);
                        }
                        if(result != 0)
                        {
                            return result;
                        }
                        xIndex = xEnd;
                        yIndex = yEnd;
                        continue;
                    }
                    else
                    {
                        result = CultureInfo.InvariantCulture.TextInfo.ToLower(x[xIndex]).CompareTo(CultureInfo.InvariantCulture.TextInfo.ToLower(y[yIndex]));
                        if(result != 0)
                        {
                            return result;
                        }
                    }
                    xIndex++;
                    yIndex++;
                }
                if(result == 0)
                {
                    // Result is still zero here, so the string with fewer characters left sorts
                    // first: "a1" against "a1b" leaves 0 and 1, giving -1.
                    result = (xLength - xIndex).CompareTo(yLength - yIndex);
                }
                return result;
            }
            // Reached only when x is empty and y is a different non-null string, using a
            // culture-sensitive case-insensitive comparison.
            return string.Compare(x, y, true);
        }
    }
}
