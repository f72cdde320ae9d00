/*
 * Declares access to an aggregated IPP reply: its packages and error packages, plus its payload as
 * bytes, one string, per-package strings or error codes, decoded with a caller-chosen Encoding.
 */
using Elsalix.SDK.Ipp;
using System.Collections.Generic;
using System.Text;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces
{
    public interface IIppAggregatedPck
    {
        IList<IIppPackage> GetIppPackages();
        IList<IIppPackage> GetIppErrorPackages();

        IList<byte> GetAllData();
        string GetAllDataAsString(Encoding encoding);
        IEnumerable<string> GetAllPackagesDatas(Encoding encoding);
        IEnumerable<string> GetErrorCodes(Encoding encoding);
    }
}
