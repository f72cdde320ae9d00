namespace Ion.Sdk.Ddr
{
    /// <summary>
    /// A unit prefix (m, k, M ...) and the factor it scales a value by; Id -1 means no prefix.
    /// </summary>
    public interface IUnitPrefixInfo
    {
        int Id { get; }

        double Factor { get; }
    }
}
