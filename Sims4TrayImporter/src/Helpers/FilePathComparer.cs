/*
 * Orders and compares file paths by folder first, then by file name, with case sensitivity chosen
 * by the platform: the comparers ignore case on Windows and respect it on Unix and macOS. Default
 * and Natural both compare the two parts with the ordinal comparer. SuperNatural compares folder,
 * name without extension and extension in turn, using culture order first and ordinal order only
 * to break ties. The two-argument Equals and GetHashCode use the platform's ordinal comparer, so
 * the type also works as a dictionary key comparer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sims4TrayImporter.Helpers
{
    internal class FilePathComparer : Comparer<string>, IEqualityComparer<string>
    {
        private static readonly StringComparer ordinalComparer;
        private static readonly StringComparer invariantComparer;
        /// <summary>
        /// Shared instances are created on first access and reused afterwards.
        /// </summary>
        private static FilePathComparer _defaultComparer, _naturalComparer, _supernaturalComparer;
        private bool _natural, _supernatural;

        static FilePathComparer()
        {
            var platform = Environment.OSVersion.Platform;
            if (platform == PlatformID.Unix || platform == PlatformID.MacOSX)
            {
                ordinalComparer = StringComparer.Ordinal;
                invariantComparer = StringComparer.InvariantCulture;
            }
            else
            {
                ordinalComparer = StringComparer.OrdinalIgnoreCase;
                invariantComparer = StringComparer.InvariantCultureIgnoreCase;
            }
        }

        public static StringComparer Equality
        {
            get { return ordinalComparer; }
        }

        public static FilePathComparer Default
        {
            get { return _defaultComparer ?? (_defaultComparer = new FilePathComparer(false, false)); }
        }

        public static FilePathComparer Natural
        {
            get { return _naturalComparer ?? (_naturalComparer = new FilePathComparer(true, false)); }
        }

        public static FilePathComparer SuperNatural
        {
            get { return _supernaturalComparer ?? (_supernaturalComparer = new FilePathComparer(true, true)); }
        }

        public FilePathComparer(bool natural, bool supernatural)
        {
            _natural = natural;
            _supernatural = supernatural;
        }

        /// <summary>
        /// With _supernatural the culture comparison decides unless it reports equal, and the
        /// ordinal comparison then breaks the tie; without it only the ordinal comparison runs.
        /// </summary>
        private int CompareNatural(string x, string y)
        {
            if (_supernatural)
            {
                var ret = invariantComparer.Compare(x, y);
                if (ret != 0)
                    return ret;
            }
            return ordinalComparer.Compare(x, y);
        }

        /// <summary>
        /// Example with SuperNatural: a\b.txt against a\b.dat has equal folders and equal names, so
        /// the extensions decide and .dat sorts first.
        /// </summary>
        public override int Compare(string x, string y)
        {
            int i;
            if (_natural)
            {
                // When folders differ, i holds that result and is returned at the end; the name
                // comparisons only run on a tie.
                if ((i = CompareNatural(Path.GetDirectoryName(x), Path.GetDirectoryName(y))) == 0)
                {
                    if (_supernatural)
                    {
                        if ((i = CompareNatural(Path.GetFileNameWithoutExtension(x), Path.GetFileNameWithoutExtension(y))) == 0)
                        {
                            return CompareNatural(Path.GetExtension(x), Path.GetExtension(y));
                        }
                    }
                    else
                    {
                        return CompareNatural(Path.GetFileName(x), Path.GetFileName(y));
                    }
                }
            }
            else
            {
                if ((i = ordinalComparer.Compare(Path.GetDirectoryName(x), Path.GetDirectoryName(y))) == 0)
                {
                    return ordinalComparer.Compare(Path.GetFileName(x), Path.GetFileName(y));
                }
            }
            return i;
        }

        public new bool Equals(string x, string y)
        {
            return Equality.Equals(x, y);
        }

        /// <summary>
        /// Ignores the platform and compares ordinally, with or without case as asked. A call with
        /// two arguments binds to the overload above, not this one, because C# prefers the
        /// candidate that needs no default argument.
        /// </summary>
        public bool Equals(string x, string y, bool ignoreCase = false)
        {
            if (!ignoreCase) return StringComparer.Ordinal.Equals(x, y);
            return StringComparer.OrdinalIgnoreCase.Equals(x, y);
        }

        public int GetHashCode(string obj)
        {
            return Equality.GetHashCode(obj);
        }
    }
}
