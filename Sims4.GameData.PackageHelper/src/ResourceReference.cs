/*
 * Describes where a resource lives. PackageReference pairs a package file path with an optional
 * opened Package, ResourceReference pairs an index entry with such a reference and a source
 * location, and LocaleStringReference pairs a string key and text with its package. A
 * ResourceReference reads data through the opened package when there is one and otherwise extracts
 * it from the file path, which is how entries from ResourceFinder's path-keyed index are read.
 */
using System;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// May hold only a path, to be opened later by OpenPackage, or an opened package whose FileName
    /// fills in a missing path.
    /// </summary>
    public class PackageReference
    {
        internal string path;
        internal Package package;
        internal SourceLocation sourcelocation;

        internal PackageReference() { }

        public PackageReference(string path)
        {
            this.path = path;
        }

        public PackageReference(Package package)
        {
            this.package = package;
            if (package != null)
                path = package.FileName;
        }

        public PackageReference(Package package, string path)
        {
            this.package = package;
            this.path = path;
            if (path == null && package != null)
                this.path = package.FileName;
        }

        public PackageReference(Package package, string path, SourceLocation location)
        {
            this.package = package;
            this.path = path;
            if (path == null && package != null)
                this.path = package.FileName;
            this.sourcelocation = location;
        }

        /// <summary>
        /// Falls back to the package's FileName when no path was stored, as with references built
        /// through the internal initializer.
        /// </summary>
        public string Path { get => path == null && package != null ? package.FileName : path; }

        public Package Package => package;

        public SourceLocation SourceLocation => sourcelocation;

        public bool IsPackageOpened => package != null;

        /// <summary>
        /// Opens from the path when needed. Returns true whenever a package is available
        /// afterwards, and false only when there is neither a package nor a path.
        /// </summary>
        public bool OpenPackage()
        {
            if (package == null && path != null)
            {
                package = Package.Open(path);
                return true;
            }
            else if (package != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disposes only when a path is kept, so the package can be reopened with OpenPackage;
        /// without a path it stays open and false is returned.
        /// </summary>
        public bool ClosePackage()
        {
            if (package != null && path != null)
            {
                package.Dispose();
                package = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A non-blank path decides equality; failing that, the packages are compared with ==, and
        /// otherwise reference equality applies.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PackageReference other)
            {
                // With a path set, equality and GetHashCode both ignore case.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    return string.Compare(path, other.path, StringComparison.InvariantCultureIgnoreCase) == 0;
                }
                else if (package != null)
                {
                    return package == other.package;
                }
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Matches Equals: the case-insensitive path hash when a path is set, otherwise the
        /// package's hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                return StringComparer.InvariantCultureIgnoreCase.GetHashCode(path);
            }
            else if (package != null)
            {
                return package.GetHashCode();
            }
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return Path;
        }
    }

    /// <summary>
    /// Represents a reference to a resource inside a package.
    /// </summary>
    public class ResourceReference
    {
        internal Package.IndexEntry entry;
        internal PackageReference package;
        internal SourceLocation sourcelocation;

        internal ResourceReference() { }

        /// <summary>
        /// package must not be null, since its FileName is read for the path.
        /// </summary>
        public ResourceReference(Package.IndexEntry entry, Package package)
        {
            this.entry = entry;
            this.package = new PackageReference(package, package.FileName);
        }

        public ResourceReference(Package.IndexEntry entry, Package package, string packagepath)
        {
            this.entry = entry;
            // The object initializer stores the path as given, skipping the FileName fallback, and
            // leaves SourceLocation at its default value. ResourceFinder builds its cache hits
            // this way, with a null package.
            this.package = new PackageReference() { package = package, path = packagepath };
        }

        public ResourceReference(Package.IndexEntry entry, Package package, SourceLocation location)
        {
            this.entry = entry;
            this.package = new PackageReference(package, package.FileName, location);
            this.sourcelocation = location;
        }

        public ResourceReference(Package.IndexEntry entry, Package package, string packagepath, SourceLocation location)
        {
            this.entry = entry;
            this.package = new PackageReference(package, packagepath, location);
            this.sourcelocation = location;
        }

        /// <summary>
        /// Takes the location from the package reference; with a null reference, the location stays
        /// at its default value.
        /// </summary>
        public ResourceReference(Package.IndexEntry entry, PackageReference package)
        {
            this.entry = entry;
            this.package = package;
            if (package != null)
                this.sourcelocation = package.sourcelocation;
        }

        /// <summary>
        /// Gets the package entry references the resource.
        /// </summary>
        public Package.IndexEntry Entry => entry;

        /// <summary>
        /// Gets the package the resource belongs to.
        /// </summary>
        public PackageReference Source => package;

        public SourceLocation SourceLocation => sourcelocation;

        /// <summary>
        /// A path-only reference extracts the resource straight from the file; an opened one reads
        /// through the package.
        /// </summary>
        public System.IO.Stream GetResource()
        {
            if (package.package == null)
            {
                return Package.ExtractResource(package.path, entry);
            }
            else
            {
                return package.package.OpenResource(entry);
            }
        }

        public override string ToString()
        {
            // The instance is printed as its high half and then its low half, in lower case:
            // mInstanceEx 0x1 and mInstance 0xA give 0x000000010000000a.
            return string.Format("Key: 0x{0:x8}:0x{1:x8}:0x{2:x8}{3:x8}", entry.mType, entry.mGroup, entry.mInstanceEx, entry.mInstance);
        }
    }

    /// <summary>
    /// A plain holder of a string key, its text and the package it came from; the string and
    /// Package constructors wrap the source in a PackageReference.
    /// </summary>
    public class LocaleStringReference
    {
        internal uint key;
        internal string value;
        internal PackageReference package;

        internal LocaleStringReference() { }

        public LocaleStringReference(uint key, string value, string package) : this(key, value, new PackageReference(package)) { }

        public LocaleStringReference(uint key, string value, Package package) : this(key, value, new PackageReference(package)) { }

        public LocaleStringReference(uint key, string value, PackageReference package)
        {
            this.key = key;
            this.value = value;
            this.package = package;
        }

        public uint Key => key;

        public string Value => value;

        public PackageReference Package => package;

        public override string ToString()
        {
            return value;
        }
    }
}
