/*
 * Holds the passwords for the outer archive entry and the entries inside it.
 */
namespace Ml2Rep
{
    public static class CConst
    {
        public static string ZipPass = "<zip-password>";
        public static string ZipPassRoot = "<zip-root-password>";
    }
}
