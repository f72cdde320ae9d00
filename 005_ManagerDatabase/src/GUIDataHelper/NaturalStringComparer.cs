/*
 * Comparers that order strings, and file system items by their names, through StrCmpLogicalW,
 * which compares runs of digits by numeric value, so "file2" sorts before "file10".
 */
using System.Collections.Generic;

namespace Manager.Database.GUIDataHelper
{
    public sealed class NaturalStringComparer : IComparer<string>
    {
        public int Compare(string a, string b)
        {
            return SafeNativeMethods.StrCmpLogicalW(a, b);
        }
    }

    public sealed class NaturalCloudFileSystemItemComparer : IComparer<FileSystemItem.IFileSystemItem>
    {
        public int Compare(FileSystemItem.IFileSystemItem a, FileSystemItem.IFileSystemItem b)
        {
            return SafeNativeMethods.StrCmpLogicalW(a.Name, b.Name);
        }
    }
}
