/*
 * Tests email strings against a pattern; null or empty input returns false.
 */
namespace Manager.Util
{
    using System.Text.RegularExpressions;

    public static class Validation
    {
        private static readonly string emailRegex =
            @"^[a-zA-Z0-9_\-\.]+@[a-zA-Z0-9_\-]+\.+[a-zA-Z0-9_\-\.]+";

        public static bool IsValidEmailAddress(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            
            Regex reg = new Regex(emailRegex);
            return reg.IsMatch(email);
        }
    }
}
