/*
 * Holds the identity and capability data of one measuring instrument. It can be filled by parsing
 * the prefixed text lines an instrument returns, or loaded from and saved to an XML file. Setting
 * ProfileCode reclassifies the instrument family. That family and the generation flag then decide
 * the firmware compatibility, upload support and region lookups made through the global IntLayer
 * profile and instrument lists. Equality and hashing compare identity fields only. The instrument
 * region is fetched lazily from the profile database and cached in a field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using InterLayer;
using InterLayer.BaseClasses.Regions;
using InterLayer.Instruments;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.Helpers;
using static InterLayer.InterLayer;

#pragma warning disable 1591

namespace IxvoTro.BaseStructures
{
  [Serializable]
  public class StructureInstrument
  {
    public StructureInstrument()
    {
      // XmlSerializer needs this parameterless constructor; Init runs before any property is
      // deserialized, so Licences already exists when list items are read in.
      Init(false);
    }

    /// <summary>
    /// A non-blank overridenGuId replaces the calculated GuId for the life of the object.
    /// </summary>
    public StructureInstrument(string overridenGuId, bool virtualInstrument = false)
    {
      this._overridenGuId = overridenGuId;
      Init(virtualInstrument);
    }

    public StructureInstrument(string[] dataArray)
    {
      // Init must run before parsing because a line starting with "17" adds to Licences, which
      // Init creates.
      Init(false);
      if (dataArray != null)
      {
        this.ParseInstrumentDataFromArray(dataArray);
      }
    }

    public StructureInstrument(bool virtualInstrument = false)
    {
      this.Init(virtualInstrument);
    }

    /// <summary>
    /// Every instrument starts as old generation; ParseInstrumentDataFromArray clears the flag when
    /// it meets a "17" or "20" line.
    /// </summary>
    private void Init(bool virtualInstrument)
    {
      IsOldGenerationInstrument = true;
      Licences = new List<InstLicense>();
      IsVirtualInstrument = virtualInstrument;
    }

    public bool IsFirmwareCompatible
    {
      get
      {
        // New-generation instruments pass without any profile check, so UploadSupported and
        // ParseInstrumentRegion treat them as compatible.
        if (IsOldGenerationInstrument == false)
        {
          return true;
        }

        if (string.IsNullOrEmpty(ProfileCode))
        {
          return false;
        }

        // For old-generation instruments, a profile code of "0000" counts the same as a missing
        // one.
        if (ProfileCode == "0000")
        {
          return false;
        }

        return true;
      }
    }
    public string GuId
    {
      get
      {
        // A whitespace-only override falls through to the calculated value.
        if (!string.IsNullOrEmpty(_overridenGuId) && !string.IsNullOrWhiteSpace(_overridenGuId))
        {
          return _overridenGuId;
        }

        return GetCaclculatedGuId();
      }
    }
    /// <summary>
    /// Public field, so XmlSerializer writes and reads it and an override survives Save and Load.
    /// </summary>
    public string _overridenGuId;
    public string Producer { get; set; }
    public string Name { get; set; }
    public string MiName { get; set; }
    public string InstrumentCode { get; set; }
    public string SerialNumber { get; set; }
    public string SwVersion { get; set; }
    public string HwVersion { get; set; }
    public string Language { get; set; }
    public string FirmData { get; set; }
    public string UserData { get; set; }
    public string DocVersion { get; set; }
    public int NumberOfMemoryLevels { get; set; }
    public string StructureGuId { get; set; }
    public string ProfileCode
    {
      get { return _profileCode; }
      // Each assignment, including one made during XML deserialization, recomputes InsFamily from
      // the new code.
      set
      {
        _profileCode = value;
        this.DefineInstrumentFamilly(this._profileCode);
      }
    }
    public string CommProtocolVersion { get; set; }
    public string DataDisplayVersion { get; set; }
    public string BinaryMemoryLevelSystemVersion { get; set; }
    /// <summary>
    /// XmlSerializer skips this property because its setter is private, so after Load it is rebuilt
    /// only through the ProfileCode setter.
    /// </summary>
    public InstrumentFamily InsFamily { get; private set; } = InstrumentFamily.UnknownFamily;
    /// <summary>
    /// 1800-01-01 is the "no calibration date" sentinel; the date parser falls back to it and
    /// IsInstrumentValid tests for it.
    /// </summary>
    public DateTime CalibrationDate { get; set; } = new DateTime(1800, 1, 1);
    private string _profileCode;

    public List<InstLicense> Licences { get; set; }

    /// <summary>
    /// The same licences under the name the instrument info form reads; not saved twice.
    /// </summary>
    [XmlIgnore]
    public List<InstLicense> Licenses => Licences;
    [Serializable]
    public class InstLicense
    {
      public int Id { get; set; }
      public string Value { get; set; }
    }
    public bool IsOldGenerationInstrument { get; set; }

    public bool UploadSupported
    {
      get
      {
        // For a new-generation instrument IsFirmwareCompatible is always true, so those reach the
        // next check and return true.
        if (IsFirmwareCompatible == false)
        {
          return false;
        }

        if (IsOldGenerationInstrument == false)
        {
          return true;
        }

        if (IsOldGenerationInstrument)
        {
          // Old-generation instruments can upload only when ProfileCode mapped them to one of
          // these two families.
          if (InsFamily == InstrumentFamily.SmartDash)
          {
            return true;
          }

          if (InsFamily == InstrumentFamily.StepContactMeter)
          {
            return true;
          }
        }
        return false;
      }
    }

    public bool IsVirtualInstrument { get; set; }

    public int InstrumentDbId { get; set; }

    public InstrumentProfile InstrumentProfile
    {
      get
      {
        // Without a code there is nothing to look up, so no database call is made.
        if (string.IsNullOrEmpty(this.ProfileCode))
        {
          return null;
        }

        return IntLayer.InstrumentProfiles.GetByCode(this.ProfileCode);
      }
    }

    public Instrument Instrument
    {
      get
      {
        if (string.IsNullOrEmpty(ProfileCode))
        {
          return null;
        }

        // A database id read from a "20" line takes priority over a profile-based search.
        if (this.InstrumentDbId > 0)
        {
          return IntLayer.Instruments.GetById(this.InstrumentDbId);
        }

        // SingleOrDefault throws when more than one instrument lists this profile and returns null
        // when none does.
        return IntLayer.Instruments.SingleOrDefault(a => a.Profiles.Contains(InstrumentProfile));
      }
    }

    public string OriginalMwhResponse { get; set; }

    /// <summary>
    /// Hashes the same fields that Equals compares, so equal instruments hash equally; unchecked
    /// lets the multiply by 397 wrap on overflow instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = CalibrationDate.GetHashCode();
        hashCode = (hashCode * 397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (SwVersion != null ? SwVersion.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (HwVersion != null ? HwVersion.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (Language != null ? Language.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (FirmData != null ? FirmData.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (UserData != null ? UserData.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (DocVersion != null ? DocVersion.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ NumberOfMemoryLevels;
        hashCode = (hashCode * 397) ^ (StructureGuId != null ? StructureGuId.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ IsOldGenerationInstrument.GetHashCode();
        hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (MiName != null ? MiName.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (InstrumentCode != null ? InstrumentCode.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (Producer != null ? Producer.GetHashCode() : 0);
        // The cached region is null until InstrumentRegion is first read, so the hash of an
        // instrument can change after that read.
        hashCode = (hashCode * 397) ^ (_instrumentRegion != null ? _instrumentRegion.GetHashCode() : 0);
        return hashCode;
      }
    }

    [XmlIgnore]
    public SimpleRegion InstrumentRegion
    {
      get
      {
        // When ParseInstrumentRegion returns early for an incompatible instrument, the field stays
        // null and the lookup is repeated on every read.
        if (_instrumentRegion == null)
        {
          this.ParseInstrumentRegion();
        }

        return _instrumentRegion;
      }
    }

    /// <summary>
    /// Save Instrument data to *.SerInf file
    /// </summary>
    /// <param name="fileInfo"></param>
    public void Save(FileInfo fileInfo)
    {
      // XmlSerializer writes only public read/write properties and public fields; computed getters
      // such as GuId, UploadSupported and Instrument are not stored.
      var xmlser = new XmlSerializer(typeof(StructureInstrument));
      TextWriter tw = new StreamWriter(fileInfo.FullName);
      xmlser.Serialize(tw, this);
      tw.Close();
    }

    /// <summary>
    /// Load Instrument data from *.SerInf file
    /// </summary>
    /// <param name="fileInfo"></param>
    public static StructureInstrument Load(FileInfo fileInfo)
    {
      // A missing file yields null rather than an exception, so callers must check the result.
      if (fileInfo.Exists)
      {
        var xmlser = new XmlSerializer(typeof(StructureInstrument));
        TextReader tw = new StreamReader(fileInfo.FullName);
        var result = (StructureInstrument)xmlser.Deserialize(tw);
        tw.Close();
        return result;
      }

      return null;
    }

    /// <summary>
    /// Get Instruemnt GUId
    /// </summary>
    /// <returns></returns>
    private string GetCaclculatedGuId()
    {
      // Example: serial "S1", the default calibration date, SwVersion "4" and HwVersion "2" give
      // "S1-18000101-4-2"; a null part appears as an empty segment.
      return string.Format("{0}-{1:yyyyMMdd}-{2}-{3}", this.SerialNumber, this.CalibrationDate, this.SwVersion, this.HwVersion);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      // An exact type check keeps a subclass instance from being equal to a base instance.
      if (obj.GetType() != this.GetType())
      {
        return false;
      }
      return this.Equals((StructureInstrument)obj);
    }

    protected bool Equals(StructureInstrument obj)
    {
      // ProfileCode, licences, the GuId override, the virtual flag and the database id are not
      // compared, so instruments that differ only in those count as equal.
      return CalibrationDate.Equals(obj.CalibrationDate) && string.Equals(SerialNumber, obj.SerialNumber) && string.Equals(SwVersion, obj.SwVersion) && string.Equals(HwVersion, obj.HwVersion) && string.Equals(Language, obj.Language) && string.Equals(FirmData, obj.FirmData) && string.Equals(UserData, obj.UserData) && string.Equals(DocVersion, obj.DocVersion) && NumberOfMemoryLevels == obj.NumberOfMemoryLevels && string.Equals(StructureGuId, obj.StructureGuId) && IsOldGenerationInstrument.Equals(obj.IsOldGenerationInstrument) && string.Equals(Name, obj.Name) && string.Equals(MiName, obj.MiName) && string.Equals(InstrumentCode, obj.InstrumentCode) && string.Equals(Producer, obj.Producer) && Equals(_instrumentRegion, obj._instrumentRegion);
    }

    public Encoding GetInstrumentEncoding()
    {
      // The text encoding depends only on the Language value parsed from a "06"/"6" line.
      return InstrumentTextEncodings.GetEncodingByLanguage(Language);
    }

    internal void SetVirtual(bool virtualInst)
    {
      IsVirtualInstrument = virtualInst;
    }

    public static bool operator ==(StructureInstrument a, StructureInstrument b)
    {
      // If both are null, or both are same instance, return true.
      if (ReferenceEquals(a, b))
      {
        return true;
      }

      // If one is null, but not both, return false.
      if (((object)a == null) || ((object)b == null))
      {
        return false;
      }
      return a.Equals(b);
    }

    public static bool operator !=(StructureInstrument a, StructureInstrument b)
    {
      return !(a == b);
    }

    public string GetSerAndStGuid()
    {
      // A null part is concatenated as an empty string, so the result is never null.
      return this.SerialNumber + this.StructureGuId;
    }

    /// <summary>
    /// Based on instruments Profile code - find instrument profile on DB
    /// </summary>
    private void ParseInstrumentRegion()
    {
      // Incompatible firmware leaves the region unset without an error.
      if (IsFirmwareCompatible == false)
      {
        return;
      }

      if (IsOldGenerationInstrument)
      {
        // The profile must exist and define exactly one region; otherwise the exception reaches
        // whoever read InstrumentRegion.
        var profile = IntLayer.InstrumentProfiles.GetByCode(this.ProfileCode);
        if (profile == null)
        {
          throw new Exception(string.Format(@"Insrument profile code {0} not found in DataBase!", this.ProfileCode));
        }
        if (profile.InRegions.Count != 1)
        {
          throw new Exception(string.Format(@"Insrument profile region count missmatch!"));
        }

        _instrumentRegion = profile.InRegions[0];
      }
      else
      {
        var profile = IntLayer.InstrumentProfiles.GetByCode(this.ProfileCode);
        if (profile == null)
        {
          throw new Exception(string.Format(@"Insrument profile code {0} not found in DataBase!", this.ProfileCode));
        }
        if (profile.InRegions.Count != 1)
        {
          throw new Exception(string.Format(@"Insrument profile region count missmatch!"));
        }

        _instrumentRegion = profile.InRegions[0];
      }
    }

    /// <summary>
    /// NonSerialized affects only binary serialization; XmlSerializer ignores this field anyway
    /// because it is private.
    /// </summary>
    [NonSerialized]
    private SimpleRegion _instrumentRegion;

    /// <summary>
    /// Parse data from Read all commands
    /// </summary>
    /// <param name="array"></param>
    public void ParseInstrumentDataFromArray(string[] array)
    {
      // Each entry is classified by its leading digits. The first else-if chain tests the
      // two-digit codes "10" to "20" before the one-digit fallbacks "01"/"1" and "02"/"2", because
      // "13:..." also starts with "1" and would otherwise be taken as an instrument code.
      for (var i = 0; i < array.Length; i++)
      {
        string overraidenWord = string.Empty;

        string massage = array[i];

        char[] charArray = massage.ToCharArray();
        foreach (var onechar in charArray)
        {
          if ((onechar < 32) || (onechar > 127))
          {
            overraidenWord += "?";
          }
          else
          {
            overraidenWord += onechar;
          }
        }

        overraidenWord = massage;

                #region Instrument Code

        // A "10" line is claimed here so that it does not fall through to the InstrumentCode
        // fallback.
        if (overraidenWord.StartsWith("10"))
        {
        }

        else if (array[i].StartsWith("11")) //CalibrationDate
        {
          DateTime date;
          // The culture-dependent TryParse runs first; text like "Jan.5, 2020" is handled only by
          // the exact British-English pattern that follows.
          string tempDate = this.CleanStringFromNumbersAndSigns(overraidenWord, 11).Trim().Replace("?", string.Empty);
          bool success = DateTime.TryParse(tempDate, out date);
          if (success == false)
          {
            try
            {
              date = DateTime.ParseExact(tempDate, "MMM.d, yyyy", new CultureInfo("en-GB"));
              success = true;
            }
            catch (Exception)
            {
              success = false;
            }
          }
          // An unparsable date becomes the 1800-01-01 sentinel rather than failing the parse.
          this.CalibrationDate = success ? date : new DateTime(1800, 1, 1);
        }

                #region NewGeneration

        else if (overraidenWord.StartsWith("12") || overraidenWord.StartsWith("12")) //Stage                       
        {
          string tempNumber = this.CleanStringFromNumbersAndSigns(overraidenWord, 12).Trim().Replace("?", string.Empty);
          int number;
          // A non-numeric memory level count aborts the whole parse with an exception, leaving the
          // fields set by earlier lines in place.
          if (!int.TryParse(tempNumber, out number))
          {
            throw new Exception("Error parsing InstrumentInfo - Stage 12. Found" + tempNumber);
          }

          this.NumberOfMemoryLevels = number;
        }

        else if (overraidenWord.StartsWith("13")) //StructureGuid
        {
          string receivedStructureGuid =
              this.CleanStringFromNumbersAndSigns(overraidenWord, 13).Trim().Replace("?", string.Empty);
          this.StructureGuId = receivedStructureGuid;
        }

        else if (overraidenWord.StartsWith("14")) //ProfileCode
        {
          // Going through the ProfileCode setter also updates InsFamily, so a "14" line that comes
          // after a "17" line can replace the NewGenerationInstrument family set there.
          this.ProfileCode =
              this.CleanStringFromNumbersAndSigns(overraidenWord, 14).Trim().Replace("?", string.Empty);
        }

        else if (overraidenWord.StartsWith("15")) //CommProtocolVersion
        {
          // Unlike the other code-15 to code-20 values, these two are not trimmed after the
          // question marks are removed.
          this.CommProtocolVersion = this.CleanStringFromNumbersAndSigns(overraidenWord, 15).Replace("?",
                                                                                                     string.Empty);
        }

        else if (overraidenWord.StartsWith("16")) //BinaryMemoryLeve:lSystemVersion
        {
          this.BinaryMemoryLevelSystemVersion = this.CleanStringFromNumbersAndSigns(overraidenWord, 16).Replace("?",
                                                                                                     string.Empty);
        }

        else if (overraidenWord.StartsWith("17")) //Licences
        {
          this.InsFamily = InstrumentFamily.NewGenerationInstrument;
          this.IsOldGenerationInstrument = false;
          // A licence is "id:value". Only a split into exactly two parts is stored, so "3:ABC"
          // adds Id 3 with Value "ABC", and "3:A:B" is ignored.
          string[] temp = this.CleanStringFromNumbersAndSigns(overraidenWord, 17).Replace("?", string.Empty).Split(new[] { ':' });
          if (temp.Length == 2)
          {
            var l = new InstLicense() { Value = temp[1] };
            int id;
            if (!int.TryParse(temp[0], out id))
            {
              throw new Exception(string.Format("Error parsing InstrumentInfo - Stage 17. Found{0}", temp));
            }

            l.Id = id;
            this.Licences.Add(l);
          }
        }

        else if (overraidenWord.StartsWith("20")) //InstrumntDBId
        {
          // Having a database id marks the instrument as new generation even without a licence
          // line.
          this.IsOldGenerationInstrument = false;
          string tempNumber = this.CleanStringFromNumbersAndSigns(overraidenWord, 20).Replace("?", string.Empty);
          int number;
          if (!int.TryParse(tempNumber, out number))
          {
            throw new Exception("Error parsing InstrumentInfo - Stage 20. Found" + tempNumber);
          }

          this.InstrumentDbId = number;
        }
        #endregion

        #region OldGeneration
        else if (overraidenWord.StartsWith("01") || overraidenWord.StartsWith("1")) //InstrumentCode
        {
          // Reached only for lines starting with "0" or with a "1" not claimed by a two-digit code
          // above.
          this.InstrumentCode = this.CleanStringFromNumbersAndSigns(overraidenWord, 1);
        }

        else if (overraidenWord.StartsWith("02") || overraidenWord.StartsWith("2")) //Instrument Name
        {
          this.Name = this.CleanStringFromNumbersAndSigns(overraidenWord, 2);
        }
        #endregion

        #endregion

        #region MiName
        // This second chain is independent of the first, but no prefix here starts with "1" or "2"
        // and none of the first chain's prefixes starts with "3" to "9", so each line is still
        // assigned at most once.
        if (overraidenWord.StartsWith("03") || overraidenWord.StartsWith("3")) //Instrument MiName
        {
          this.MiName = this.CleanStringFromNumbersAndSigns(overraidenWord, 3);
        }

        #endregion

        #region SwVersion
        else if (overraidenWord.StartsWith("04") || overraidenWord.StartsWith("4")) //SoftwareVersion
        {
          this.SwVersion = this.CleanStringFromNumbersAndSigns(overraidenWord, 4);
        }
        #endregion

        #region HwVersion
        else if (overraidenWord.StartsWith("05") || overraidenWord.StartsWith("5")) //HardwareVersion
        {
          this.HwVersion = this.CleanStringFromNumbersAndSigns(overraidenWord, 5);
        }
        #endregion

        #region Language
        else if (overraidenWord.StartsWith("06") || overraidenWord.StartsWith("6")) //Language
        {
          this.Language = this.CleanStringFromNumbersAndSigns(overraidenWord, 6);
        }
        #endregion

        #region Serial number
        else if (overraidenWord.StartsWith("07") || overraidenWord.StartsWith("7")) //Serial number
        {
          this.SerialNumber = this.CleanStringFromNumbersAndSigns(overraidenWord, 7);
        }
        #endregion

        #region UserData
        else if (overraidenWord.StartsWith("08") || overraidenWord.StartsWith("8")) //UserData
        {
          this.UserData = this.CleanStringFromNumbersAndSigns(overraidenWord, 8);
        }
        #endregion

        #region SecondUserData
        else if (overraidenWord.StartsWith("09") || overraidenWord.StartsWith("9")) //DocVersion
        {
          this.DocVersion = this.CleanStringFromNumbersAndSigns(overraidenWord, 9);
        }
        #endregion
      }
    }

    /// <summary>
    /// Returns true for an empty word, since the loop then has nothing to reject.
    /// </summary>
    private bool OnlyQuestionMarks(string word)
    {
      bool match = true;
      char[] charArray = word.ToCharArray();
      for (int i = 0; i < word.Length && match; i++)
      {
        if (charArray[i] != '?')
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Strips the field's code and its separator from the front, trying "N:" then "N." and then the
    /// zero-padded "0N:" and "0N.". For 7 that means "7:", "7.", "07:" and "07."; two-digit codes
    /// such as 11 are not padded, so their second pass tries the same prefixes again.
    /// </summary>
    private string CleanStringFromNumbersAndSigns(string dataIn, int number)
    {
      string textToClean = dataIn;
      string stringNumber = number.ToString();

      string cleanedtext = StringTrimStartEnd.SmartTrimStart(StringTrimStartEnd.SmartTrimStart(textToClean, stringNumber + ":"), stringNumber + ".");
      if (stringNumber.Length < 2)
      {
        stringNumber = "0" + stringNumber;
      }
      // Only this final result is trimmed; callers for codes 11 to 14 trim again after removing
      // question marks.
      return StringTrimStartEnd.SmartTrimStart(StringTrimStartEnd.SmartTrimStart(cleanedtext, stringNumber + ":"), stringNumber + ".").Trim();
    }

    /// <summary>
    /// Define instrument familly
    /// </summary>
    /// <param name="profileCode"></param>
    private void DefineInstrumentFamilly(string profileCode)
    {
      try
      {
        // Any failure in the compatibility lookup is swallowed, and a null result leaves InsFamily
        // at its previous value.
        InstrumentSupportInfo si = InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo(profileCode);
        if (si != null)
        {
          this.InsFamily = si.InstrumentGroupCode;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// All six identity strings must be non-blank whatever the flags say.
    /// </summary>
    public bool IsInstrumentValid(bool checkStructureGuId = false, bool checkProfileCode = false)
    {
      if (string.IsNullOrEmpty(this.InstrumentCode) || string.IsNullOrWhiteSpace(this.InstrumentCode))
      {
        return false;
      }

      if (string.IsNullOrEmpty(this.Name) || string.IsNullOrWhiteSpace(this.Name))
      {
        return false;
      }

      if (string.IsNullOrEmpty(this.MiName) || string.IsNullOrWhiteSpace(this.MiName))
      {
        return false;
      }

      if (string.IsNullOrEmpty(this.SwVersion) || string.IsNullOrWhiteSpace(this.SwVersion))
      {
        return false;
      }

      if (string.IsNullOrEmpty(this.HwVersion) || string.IsNullOrWhiteSpace(this.HwVersion))
      {
        return false;
      }

      if (string.IsNullOrEmpty(this.SerialNumber) || string.IsNullOrWhiteSpace(this.SerialNumber))
      {
        return false;
      }

      if (checkStructureGuId)
      {
        // A blank StructureGuId fails only when the calibration date is also the 1800-01-01
        // sentinel; either one being present is enough.
        if (string.IsNullOrEmpty(this.StructureGuId) || string.IsNullOrWhiteSpace(this.StructureGuId))
        {
          if (this.CalibrationDate == new DateTime(1800, 1, 1))
          {
            return false;
          }
        }
      }

      if (checkProfileCode)
      {
        // The profile code is required only when the caller asks for it, because old-generation
        // parsing can finish without a "14" line.
        if (string.IsNullOrEmpty(this.ProfileCode) || string.IsNullOrWhiteSpace(this.ProfileCode))
        {
          return false;
        }
      }
      return true;
    }
  }
}
