namespace IxvoTro.Legacy.Models;

/// <summary>
/// The region a download was made in, when the data carries one (see RawDataBase.DataRegion).
/// </summary>
public class EuroLinkRawDataRegion
{
}
