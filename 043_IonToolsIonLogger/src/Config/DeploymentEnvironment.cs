namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Names are parsed from configuration and from ASPNETCORE_ENVIRONMENT, so they match its
    /// usual values.
    /// </summary>
    public enum DeploymentEnvironment
    {
        Local,
        Dev,
        Development,
        Staging,
        Production
    }
}
