/*
 * Represents one instrument entry of a database, built from its XML element, from a
 * StructureInstrument, or as a virtual placeholder, and written back with ToXML. All data sits in
 * private fields exposed through read-only properties, and the Browsable and LocalizedDisplayName
 * attributes decide which of them a property grid shows and under which label. Identity is the
 * guid string, which InstrumentComparer uses for equality, while IsVirtual depends only on the
 * serial number.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;

using Manager.Util;

using IxvoTro.StructureTranslator.Helpers;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;

using ResourceDealer.Properties;

namespace Manager.Database.GUIDataHelper {
  public class Instrument {
    #region| Attribute |
    private XElement xmlElement;
    private string guid;
    private string code;
    [Browsable(false)]
    public string KopaCode { get; } = string.Empty;

    private string name;
    private string miName;
    private string fwVersion;
    private string hwVersion;
    private string serial;
    private string manufacturer;
    /// <summary>
    /// Null means no calibration date. Both the XML and the StructureInstrument constructors turn a
    /// date whose year is 1800 into null.
    /// </summary>
    DateTime? calibrationDate;
    string profilCode;
    #endregion
    #region| Constructor |

    public Instrument() {}

    public Instrument(XElement elt) {
      // Kept before parsing, but parseXML clears it again when the element has no instrument guid.
      xmlElement = elt;
      this.parseXML(elt);
    }

    public Instrument(StructureInstrument instrument) {
      if (instrument.CalibrationDate.Year != 1800) {
        calibrationDate = instrument.CalibrationDate;
      }
      // A missing GuId is replaced by a generated one, so every instrument built here has an
      // identity for InstrumentComparer. Code is not set on this path, so ToXML leaves out the
      // code element.
      guid = instrument.GuId ?? RandomGenerator.Generate(16, false);
      hwVersion = instrument.HwVersion;
      fwVersion = instrument.SwVersion;
      miName = instrument.MiName;
      serial = instrument.SerialNumber;
      profilCode = instrument.ProfileCode;
      manufacturer = instrument.FirmData;
      name = instrument.Name;
    }
    #endregion

    private void parseXML(XElement elt) {
      // The explicit string cast yields null when the child element is missing, so each field
      // below simply stays null for an absent element.
      guid = (string)elt.Element(MStructure.InstrumentGuid.StringValue);
      if (guid == null) {
        //For Old Databases
        Instrument i = GetVirtualInstrumt();
        this.miName = i.MIName;
        this.guid = i.GuId;
        this.xmlElement = null;
        return;
      }

      code = (string)elt.Element(MStructure.InstrumentCode.StringValue);
      miName = (string)elt.Element(MStructure.InstrumentMIName.StringValue);
      fwVersion = (string)elt.Element(MStructure.InstrumentSW.StringValue);
      hwVersion = (string)elt.Element(MStructure.InstrumentHW.StringValue);
      serial = (string)elt.Element(MStructure.InstrumentsSerial.StringValue);
      profilCode = (string)elt.Element(MStructure.InstrumentProfilCode.StringValue);
      manufacturer = (string)elt.Element(MStructure.InstrumentManufacturer.StringValue);
      name = (string)elt.Element(MStructure.InstrumentName.StringValue);

      if (elt.Element(MStructure.InstrumentsCalDate.StringValue) != null) {
        DateTime calDate = DateTime.Today;
        // An unparsable date leaves calibrationDate unchanged, which is null for an instance built
        // by this constructor.
        if (MDateTime.TryParseSOLRERELDateTime(elt.Element(MStructure.InstrumentsCalDate.StringValue).Value, out calDate)) {
          if (calDate.Year != 1800) {
            calibrationDate = calDate;
          } else {
            calibrationDate = null;
          }
        }
      }
    }

    /// <summary>
    /// No serial is set, so IsVirtual returns true for this instance.
    /// </summary>
    public static Instrument GetVirtualInstrumt() => new Instrument() { guid = "", miName = Resources.VirtualInstrument };
    public XElement ToXML() {
      // SetElementValue with a null value adds no child, so null fields, such as code for an
      // instrument built from a StructureInstrument, are absent from the output.
      XElement xEle = new XElement(MStructure.Instrument.StringValue);
      xEle.SetElementValue(MStructure.InstrumentCode.StringValue, code);
      xEle.SetElementValue(MStructure.InstrumentGuid.StringValue, guid);
      xEle.SetElementValue(MStructure.InstrumentHW.StringValue, hwVersion);
      xEle.SetElementValue(MStructure.InstrumentName.StringValue, Name);
      xEle.SetElementValue(MStructure.InstrumentMIName.StringValue, miName);
      xEle.SetElementValue(MStructure.InstrumentSW.StringValue, fwVersion);
      xEle.SetElementValue(MStructure.InstrumentsSerial.StringValue, serial);
      // Writes through GetSolrerelFormatDate even when CalibrationDate is null.
      xEle.SetElementValue(MStructure.InstrumentsCalDate.StringValue, MDateTime.GetSolrerelFormatDate(CalibrationDate));
      xEle.SetElementValue(MStructure.InstrumentProfilCode.StringValue, ProfilCode);
      xEle.SetElementValue(MStructure.InstrumentManufacturer.StringValue, Manufacturer);
      return xEle;
    }

    [Browsable(false)]
    public XElement XmlElement {
      get { return xmlElement; }
    }

    [Browsable(false)]
    public string GuId {
      get { return guid; }
    }

    [Browsable(false)]
    public string Code {
      get { return code; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.Name))]
    public string Name {
      get { return name; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.MIName))]
    public string MIName {
      get { return miName; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.FWVersion))]
    public string FWVersionForDisplay {
      // The stored firmware uses ':' as a separator; it is shown with '.' instead. This returns
      // null when fwVersion is null, as it is for the virtual placeholder.
      get { return fwVersion?.Replace(':', '.'); }
    }

    [Browsable(false)]
    public string FWVersion {
      get { return fwVersion; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.HWVersion))]
    public string HWVersion {
      get { return hwVersion; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.Serial))]
    public string Serial {
      get { return serial; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.Manufacturer))]
    public string Manufacturer {
      get { return manufacturer; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.CalibrationDate))]
    public DateTime? CalibrationDate {
      get { return calibrationDate; }
    }

    [LocalizedDisplayName(typeof(Resources), nameof(Resources.ProfilCode))]
    public string ProfilCode {
      get { return profilCode; }
    }

    /// <summary>
    /// True for the placeholder and for any instrument whose serial was missing from its XML or
    /// StructureInstrument. Instruments takes its first entry's flag as its own.
    /// </summary>
    [Browsable(false)]
    public bool IsVirtual => string.IsNullOrEmpty(this.serial);
  }
}
