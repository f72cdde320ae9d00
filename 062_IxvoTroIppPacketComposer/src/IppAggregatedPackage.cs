/*
 * Gathers IPP packages into two lists, one for ordinary packages and one for error packages, and
 * turns their byte content into one byte list, one string, or one string per package. Both lists
 * are handed out directly by GetIppPackages and GetIppErrorPackages, so callers fill them through
 * those returned lists. Each data getter walks the packages in list order and skips any package
 * whose content is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.SDK.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;

namespace IxvoTro.IppPacketComposer
{
  public class IppAggregatedPackage : IIppAggregatedPck
  {
    /// <summary>
    /// GetIppPackages returns this same list, so what callers add there is what GetAllData and the
    /// string getters read.
    /// </summary>
    private List<IIppPackage> _rawPackages;
    private List<IIppPackage> _errPackages;

    public IppAggregatedPackage()
    {
      _rawPackages = new List<IIppPackage>();
      _errPackages = new List<IIppPackage>();
    }
    
    #region Interface Implementation
    
    public IList<IIppPackage> GetIppPackages()
    {
      return _rawPackages;
    }

    public IIppPackage GetRawPackageAtPossition(int possition)
    {
      return _rawPackages[possition];
    }
    
    public IList<IIppPackage> GetIppErrorPackages()
    {
      return _errPackages;
    }
    
    public IList<byte> GetAllData()
    {
      List<byte> retList = new List<byte>();

      // Null content is skipped, so packages holding 3 bytes, null and 2 bytes give 5 bytes, in
      // list order.
      _rawPackages.ForEach(x => { var content = x.GetContent(); if (content != null) retList.AddRange(content); });
      
      return retList;
    }

    public string GetAllDataAsString(Encoding encoding)
    {
      StringBuilder sb = new StringBuilder();
      // Each package is decoded on its own and the strings are appended, so the bytes of all
      // packages are never joined before decoding.
      foreach (var item in _rawPackages)
      {
        IList<byte> buffer = item.GetContent();
        if(buffer != null)
          sb.Append(encoding.GetString(buffer.ToArray()));
      }

      return sb.ToString();
    }

    public IEnumerable<string> GetAllPackagesDatas(Encoding encoding)
    {
      List<string> retA = new List<string>();
      foreach (var item in _rawPackages)
      {
        IList<byte> buffer = item.GetContent();
        if (buffer != null)
          retA.Add(encoding.GetString(buffer.ToArray()));
      }

      return retA;
    }

    public IEnumerable<string> GetErrorCodes(Encoding encoding)
    {
      List<string> retA = new List<string>();
      // Only error packages are read here, and one with null content adds no entry, so the result
      // can be shorter than the error list.
      foreach (var item in _errPackages)
      {
        IList<byte> buffer = item.GetContent();
        if (buffer != null)
          retA.Add(encoding.GetString(buffer.ToArray()));
      }

      return retA;
    }
    #endregion Interface Implementation
  }
}
