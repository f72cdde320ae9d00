/*
 * Builds the authentication settings from the top-level entries of an IConfiguration, matching key
 * names without regard to case. CreateConfig returns null when the endpoint entry is absent or
 * empty. Otherwise it returns settings whose client id comes from configuration when present, or
 * from the one-argument constructor's default.
 */
using Ion.Cloud.Auth.Models;
using Microsoft.Extensions.Configuration;
using System.Linq;

namespace Ion.Cloud.Auth;

public static class AuthConfigRepository
{
    /// <summary>
    /// Create an instance of AuthConfigData based on Configuration. 
    /// </summary>
    public static AuthConfigData CreateConfig(IConfiguration iConfig)
    {
        string authEndPoint = "";
        string clientId = "";

        // Only direct children are searched, so a key nested inside a section is not found.
        if (iConfig.GetChildren().Any(z => z.Key.Equals("DmsAuthEndPoint",System.StringComparison.OrdinalIgnoreCase)))
        {
            IConfigurationSection valueDmsAuthEndPoint = iConfig.GetChildren().First(z => z.Key.Equals("DmsAuthEndPoint", System.StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(valueDmsAuthEndPoint.Value))
            {
                return null;
            }
            authEndPoint = valueDmsAuthEndPoint.Value;
        }
        else //Missing authEndPoint
        {
            return null;
        }

        if (iConfig.GetChildren().Any(z => z.Key.Equals("ClientId", System.StringComparison.OrdinalIgnoreCase)))
        {
            IConfigurationSection valueClientId = iConfig.GetChildren().First(z => z.Key.Equals("ClientId", System.StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(valueClientId.Value))
            {
                clientId = valueClientId.Value;
            }
        }

        // An absent ClientId key and an empty value such as "" both end here and take the default
        // client id.
        if (string.IsNullOrEmpty(clientId))
        {
            return new AuthConfigData(authEndPoint);
        }

        return new AuthConfigData(authEndPoint, clientId);
    }
}
