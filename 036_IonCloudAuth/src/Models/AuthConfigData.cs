/*
 * Holds the endpoint and client id used for token requests, with a static Instance that the auth
 * code reads on each request and that starts from built-in defaults.
 */
namespace Ion.Cloud.Auth.Models;

public class AuthConfigData
{
    public string DmsAuthEndPoint { get; private set; }
    public string ClientId { get; private set; } 
    public string GrantType => "password";

    public static AuthConfigData Instance { get; internal set; } = new("https://dms-auth.example/");

    public AuthConfigData(string authEndPoint)
    {
        DmsAuthEndPoint = authEndPoint;
        ClientId = "YOUR_CLIENT_ID";
    }
    public AuthConfigData(string authEndPoint,string clientId)
    {
        DmsAuthEndPoint = authEndPoint;
        ClientId = clientId;
    }
}
