/*
 * Holds the header of a saved database file: region, GUID, version strings and the program version
 * that last saved it, mirrored in the XHeader element. A new header starts from a fresh element
 * holding the current database version, while a loaded one parses the given element and then keeps
 * that same element. ToXML writes region ids, GUID and save metadata onto XHeader in place and
 * returns it, so children it does not set survive a load and save.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Linq;

using Manager.AppUtility;
using Manager.Database.Interfaces;
using Manager.Util;

using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;

namespace Manager.Database.GUIDataHelper {
  [Serializable]
  public class Header : IHeader {
    #region| Attributes |
    private SimpleRegion databaseRegion;
    private string dataDisplayVersion;
    private string lastUsedDataDisplayVersion;
    private DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
    #endregion

    #region| Constructor |
    public Header() {
      // XHeader is not yet set in a new instance, so this always creates the element before the
      // current database version is written into it.
      if (XHeader == null) {
        XHeader = new XElement(MStructure.Header.StringValue);
      }
      XHeader.SetElementValue(MStructure.DatabaseVersion.StringValue, IntLayer.DatabaseVersion);
    }


    public Header(SimpleRegion dataBaseSimpleRegion)
      : this() {
      this.databaseRegion = dataBaseSimpleRegion;
    }

    public Header(XElement xElement) {
      this.DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
      try {
        // The assembly version is read only when FileCreator is PC, the value ToXML stamps. A
        // malformed version string makes the Version constructor throw, which ends in the catch
        // below.
        if (xElement.Element(MStructure.FileCreator.StringValue)?.Value == "PC") {
          if (!string.IsNullOrEmpty(xElement.Element(MStructure.AssemblyVersion.StringValue)?.Value)) {
            this.LastSavedPCAssemblyVersion = new Version(xElement.Element(MStructure.AssemblyVersion.StringValue).Value);
          }
        }

        this.DataDisplayVersion = xElement.Element(MStructure.DatabaseVersion.StringValue)?.Value;
        this.LastUsedDataDisplayVersion = xElement.Element(MStructure.LastUsedDatabaseVersion.StringValue)?.Value;

        if (xElement.Element(MStructure.RegionId.StringValue) != null) {
          // RegionId and ChildRegionId are read as a pair: if ChildRegionId is missing or either
          // value is not a number, int.Parse throws and the catch below takes over.
          this.DatabaseRegion = IntLayer.DbRegions.GetById(int.Parse(xElement.Element(MStructure.RegionId.StringValue)?.Value))
                                            .ChildRegions.GetById(int.Parse(xElement.Element(MStructure.ChildRegionId.StringValue)?.Value)).GetSimpleRegion();
        }
        if (xElement.Element(MStructure.Guid.StringValue) != null) {
          this.GUID = xElement.Element(MStructure.Guid.StringValue).Value;
        }
        XHeader = xElement;
      }
      catch {
        throw new Exception("Can not find Hedaer region");
      }
    }
    #endregion

    #region| Methode |

    #region Header-Section
    /// <summary> The region of this file </summary>
    public SimpleRegion DatabaseRegion {
      get {
        return this.databaseRegion;
      }
      set {
        this.databaseRegion = value;
      }
    }

    /// <summary>
    /// any unique string
    /// </summary>
    public string GUID { get; set; }


    /// <summary>
    /// the assembly version that has last saved the database
    /// </summary>
    public Version LastSavedPCAssemblyVersion { get; set; }

    public string DataDisplayVersion {
      get {
        return this.dataDisplayVersion;
      }
      set {
        this.dataDisplayVersion = value;
      }
    }

    public string LastUsedDataDisplayVersion {
      get {
        return this.lastUsedDataDisplayVersion;
      }
      set {
        this.lastUsedDataDisplayVersion = value;
      }
    }

    public XElement XHeader { get; set; }

    public XElement ToXML() {
      if (XHeader == null) {
        XHeader = new XElement(MStructure.Header.StringValue);
        XHeader.SetElementValue(MStructure.DatabaseVersion.StringValue, IntLayer.DatabaseVersion);
      }
      // The stored SimpleRegion is mapped back to its full region to get the ids. The child id
      // comes from the first child region, so that region needs at least one child.
      if (this.databaseRegion != null) {
        var r = SimpleRegionRepository.GetRegion(this.databaseRegion);
        XHeader.SetElementValue(MStructure.RegionId.StringValue, r.Id);
        XHeader.SetElementValue(MStructure.ChildRegionId.StringValue, r.ChildRegions[0].Id);
      }

      if (!string.IsNullOrEmpty(this.GUID)) {
        // after the first initial save, it can be non empty and no new GUID has to be generated
        XHeader.SetElementValue(MStructure.Guid.StringValue, this.GUID);
      }

      string assemblyVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
      XHeader.SetElementValue(MStructure.FileCreator.StringValue, "PC");
      XHeader.SetElementValue(MStructure.FileOwner.StringValue, this.DealerSpecificProperties.OEMVersion.ToString());
      XHeader.SetElementValue(MStructure.AssemblyVersion.StringValue, assemblyVersion);
      // Only LastUsedDatabaseVersion is moved to the current version. The DatabaseVersion element
      // of a loaded header keeps the value it was read with, and DataDisplayVersion is not written
      // at all.
      XHeader.SetElementValue(MStructure.LastUsedDatabaseVersion.StringValue, IntLayer.DatabaseVersion);
      XHeader.SetElementValue(MStructure.LastSavedDate.StringValue, MDateTime.ToXMLString(DateTime.Now));
      return XHeader;
    }
    #endregion
    #endregion
  }
}
