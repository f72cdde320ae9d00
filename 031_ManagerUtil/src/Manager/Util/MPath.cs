using System;

namespace Manager.Util
{
    public static class MPath
    {
        /// <summary>
        /// Paths inside a project archive in one form: '\' as separator, no leading separator or
        /// "./", so "attach/a.jpg", ".\attach\a.jpg" and "\attach\a.jpg" all give "attach\a.jpg".
        /// </summary>
        public static string NormalizePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            string normalized = path.Trim().Replace('/', '\\');
            while (normalized.StartsWith(".\\"))
            {
                normalized = normalized.Substring(2);
            }

            return normalized.TrimStart('\\');
        }

        /// <summary>
        /// True when both name the same archive entry, whatever the separators and letter case.
        /// </summary>
        public static bool IsEqualRelativePath(string path1, string path2)
        {
            return string.Equals(NormalizePath(path1), NormalizePath(path2), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Joins cloud folder parts with '/', e.g. ("key", "/a/b/") gives "key/a/b"; an empty part
        /// is left out.
        /// </summary>
        public static string CombineDirectoryPath(string directory, string path)
        {
            string first = (directory ?? string.Empty).Replace('\\', '/').TrimEnd('/');
            string second = (path ?? string.Empty).Replace('\\', '/').Trim('/');

            if (string.IsNullOrEmpty(second))
            {
                return first;
            }

            if (string.IsNullOrEmpty(first))
            {
                return second;
            }

            return first + "/" + second;
        }
    }
}
