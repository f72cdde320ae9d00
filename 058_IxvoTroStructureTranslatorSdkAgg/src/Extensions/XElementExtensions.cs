using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Idi;
using Phy.Interlayer.Model.Projects;

namespace IxvoTro.StructureTranslator.SdkAggregator.Extensions;

/// <summary>
/// Reads the program's project records (the SO elements of DataSource.padf) into the data
/// display's project model.
/// </summary>
internal static class XElementExtensions
{
    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy", "dd.MM.yyyy HH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd"
    };

    /// <summary>
    /// The object's kind (OID) tells from the data display catalogue whether it is a piece of
    /// equipment. Its measurements (M, dated by their parameter 1), inspections (IT) and custom
    /// inspections (CIT, both dated by DT) become its tests; status S is the program's status.
    /// </summary>
    internal static StructureObject AsStructureObject(this XElement xElement, Region region)
    {
        var objectId = (int)xElement.Element("OID");
        var kind = InterLayer.InterLayer.IntLayer.StructureObjects.FirstOrDefault(x => x.Id == objectId);
        var structureObject = new StructureObject(objectId, (string)xElement.Element("N"),
            kind != null && kind.EquipmentType != InterLayer.DBParameters.DataSets.StructureObjects.EquipmentType.None);

        foreach (var test in xElement.Element("Ms")?.Elements() ?? Enumerable.Empty<XElement>())
        {
            var status = (IciStatus)((int?)test.Element("S") ?? 0);
            switch (test.Name.LocalName)
            {
                case "M":
                    var date = test.Element("MPs")?.Elements("MP").FirstOrDefault(p => (string)p.Attribute("Id") == "1");
                    structureObject.Tests.Add(new SingleTest((int)test.Element("MID"), status, ParseDate((string)date?.Element("V") ?? date?.Value)));
                    break;
                case "IT":
                    structureObject.Tests.Add(new PredefinedInspection(status, ParseDate((string)test.Element("DT"))));
                    break;
                case "CIT":
                    structureObject.Tests.Add(new CustomInspection(status, ParseDate((string)test.Element("DT"))));
                    break;
            }
        }

        return structureObject;
    }

    private static DateTime? ParseDate(string text)
    {
        return DateTime.TryParseExact(text?.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            ? date
            : (DateTime?)null;
    }
}
