/*
 * Supplies the fixed list of serial baud-rate choices as caption/value pairs: an automatic option
 * first, then three numeric rates in descending order.
 */
using System.Collections.Generic;
using ResourceDealer.Properties;
using Manager.Util;

namespace Manager.Main.Communication
{
  public class BaudrateList: List<CaptionNamePair>
  {
    public BaudrateList()
    {
      this.Add(new CaptionNamePair(Resources.Auto, "Auto"));
      this.Add(new CaptionNamePair("115200", "115200"));
      this.Add(new CaptionNamePair("57600", "57600"));
      this.Add(new CaptionNamePair("9600", "9600"));
    }
  }
}
