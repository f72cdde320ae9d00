namespace Reports.PAT
{
  /// <summary>
  /// Ids of the master regions whose reports label the test date differently.
  /// </summary>
  public enum RegionType
  {
    US = 5000
  }
}
