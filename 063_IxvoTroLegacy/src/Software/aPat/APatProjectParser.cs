/*
 * Converts an aPat archive into an IciProject. The zip is extracted to a temporary folder and two
 * JSON exports are read, one of instruments and one of structure objects. Each instrument is
 * checked, given a profile code and added along with its profile's regions. Each structure
 * object's raw measurement lines then go through the Mi3309 translator using its instrument's
 * first region; entries sharing a GUID are merged, attachments are checked and added, and children
 * are linked to their parents. Failures before translation end in a failed Result, while problems
 * during translation become warnings on a successful one.
 */
using System.IO.Compression;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;
using Ion.Sdk.Ici.Communication.Standard.MI3309.Translator;
using Ion.Sdk.Ici.Data;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Sdk.Ici.Data.Tests;
using Ion.Tools.Results;
using InterLayer.BaseClasses.Regions;
using InterLayer.Core;
using static InterLayer.InterLayer;
using Newtonsoft.Json;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.Legacy.Software.Models;
using IxvoTro.StructureTranslator.Helpers;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using InstrumentProfile = InterLayer.Instruments.InstrumentProfile;

namespace IxvoTro.Legacy.Software.aPat;
internal class APatProjectParser : IObsoleteAPatProjectParser
{
    /// <summary>
    /// Fixed names of the two JSON exports expected at the root of the extracted archive;
    /// GetInstruments and GetStructureObjects read them.
    /// </summary>
    private string _instrumentFile = "InstrumentsExport.json";

    private string _structureObjectFile = "StrucutureExport.json";

    /// <summary>
    /// Fixed block of raw lines placed in front of each structure object's own measurement lines,
    /// so every string handed to the translator starts with the same records, joined by carriage
    /// returns.
    /// </summary>
    private string _applianceTmpData = "A;12130592000101123334;0;0;0;22346  ;DIGITAL TV BOX;LIVING ROOM;!3D59" + "\r" +
                        "D;01;01;2000;12;33;!087F" + "\r" +
                        "R;01;04;2001;!77D1" + "\r" +
                        "U;;!2D58" + "\r" +
                        "S;12130592;!32B2";

    /// <summary>
    /// Calls progressCallBack with (done, total) once at zero and again after each instrument and
    /// each structure object, where total is the sum of both counts. A failure to unzip, read,
    /// parse or accept an instrument returns early with a failed Result and no project.
    /// </summary>
    public Result<IciProject> TranslateAPatFile(FileInfo projectFileIn,
        Action<int, int> progressCallBack)
    {
        var tmpDirectory = CreateRandomDirectory.GetTemporaryDirectory();
        try
        {
            // Extraction errors, such as a corrupt or missing archive, come back as UnzipError
            // with the exception attached as metadata.
            ZipFile.ExtractToDirectory(projectFileIn.FullName, tmpDirectory);
        }
        catch (Exception e)
        {
            return Result.Fail(new Error.UnzipError().WithMessage(e.Message).WithMetadata("exception", e));
        }

        List<JsonInstrument> instruments = null;
        List<JsonStructureObject> structureObjects = null;
        try
        {
            // Both exports must be read and deserialized; a missing file or malformed JSON becomes
            // a ParsingError.
            instruments = GetInstruments(tmpDirectory);
            structureObjects = GetStructureObjects(tmpDirectory);
        }
        catch (Exception e)
        {
            return Result.Fail(new Error.ParsingError().WithMessage(e.Message).WithMetadata("exception", e));
        }

        foreach (var itm in instruments)
        {
            int parsedSwVer;
            // Dots are stripped before parsing, so "1.1.80" becomes 1180 and passes. A version
            // that is not numeric after stripping, or that parses below 1175, rejects the whole
            // file.
            if (!int.TryParse(itm.SwVersion.Replace(".", string.Empty), out parsedSwVer) || parsedSwVer < 1175)
            {
                return Result.Fail(new Error.InstrumentFwVersionMismatch().WithMessage("Version should be greater than 1175!"));
            }
        }

        var currentRow = 0;
        var totalRows = instruments.Count + structureObjects.Count;
        progressCallBack(currentRow, totalRows);

        // The project's region is set from fixed values here, not taken from any instrument.
        var outProject = new IciProject
        {
            InRegion = new IciRegion
            {
                RegionId = 2000,
                ChildRegionId = 1
            }
        };


        // Maps each instrument GUID to its profile's regions; the structure-object loop reads the
        // first entry to get the translator's region id and child mask.
        var instReg = new Dictionary<string, SimpleRegions>();
        
        foreach (var i in instruments)
        {
            // An explicit profile wins. Otherwise the code comes from the hardware version's part
            // after '-': no dash gives the default code, "UK" and "AUS" get their own codes, and
            // any other single suffix falls back to the default. Two or more dashes leave the code
            // empty, which rejects the file.
            var instProfile = "";
            if (!string.IsNullOrEmpty(i.Profile))
            {
                instProfile = i.Profile;
            }
            else
            {
                var splited = i.HwVersion.Split('-');
                if(splited.Length == 1)
                {
                    instProfile = "AQAA";
                }
                else if (splited.Length == 2)
                {
                    switch (splited[1])
                    {
                        case "UK":
                            instProfile = "AQAF";
                            break;
                        case "AUS":
                            instProfile = "AQAG";
                            break;
                        default:
                            instProfile = "AQAA";
                            break;
                    }
                }
            }

            if (string.IsNullOrEmpty(instProfile))
            {
                return Result.Fail(new Error.InstrumentNotSupported());
            }
            
            // The calibration date starts at a fixed early date and is replaced only when the
            // exported string parses as a date.
            StructureInstrument instr = new StructureInstrument(i.GuId, false)
            {
                Producer = i.Producer,
                Name = i.Name,
                MiName = i.MiName,
                InstrumentCode = i.InstrumentCode,
                SerialNumber = i.SerialNumber,
                SwVersion = i.SwVersion,
                HwVersion = i.HwVersion,
                CalibrationDate = new DateTime(1700, 1, 1),
                Language = i.Language,
                FirmData = i.FirmData,
                UserData = i.User,
                ProfileCode = instProfile
            };
            DateTime pareDate;
            
            if(DateTime.TryParse(i.CalibrationDate, out pareDate ))
            {
                instr.CalibrationDate = pareDate;
            }
            outProject.Instruments.Add(instr.ToIciInstrument());

            // Single throws unless exactly one known profile has this code, and Add throws if two
            // instruments share a GUID.
            var ins = IntLayer.InstrumentProfiles.Single(x => x.ProfileCode == instr.ProfileCode);
            instReg.Add(instr.GuId,ins.InRegions);
            currentRow++;
            progressCallBack(currentRow, totalRows);
        }

        var translator = new Mi3309MainProjectTranslator();
        
        // tmpStructureObjects merges exported entries by GUID, and tmpParentIds keeps each GUID's
        // parent GUID for linking once all objects exist; translateReasons collects the warnings
        // returned with the project.
        var tmpStructureObjects = new Dictionary<string, IciStructureObject>();

        var tmpParentIds = new Dictionary<string, string?>();
        var translateReasons = new List<Reason>();
        foreach (var str in structureObjects)
        {
            // The translator input is the fixed block followed by each measurement's raw string,
            // with "\r" between parts; two measurements give block + "\r" + first + "\r" + second.
            var measurements = _applianceTmpData;
            foreach (var meas in str.Measurements)
            {
                measurements = measurements + "\r" + meas.OldRawString;
            }

            // The instrument comes from the first measurement. An object with no measurements
            // falls back to the first instrument, and a null GUID is replaced by the single
            // instrument when there is exactly one.
            string instGuId =  str.Measurements.Any() ? str.Measurements[0].StructureInstrumentGuId : instruments[0].GuId; //if theres no measurement then assign to first instrument

            if (instGuId == null && instruments.Count == 1)
            {
                instGuId = instruments[0].GuId;
            }

            // instReg and outProject were both filled from the instrument export, so these lookups
            // succeed only for a GUID that appears in that export.
            var instRegion = instReg[instGuId];
            var existingInstrument = outProject.Instruments.Single(x => x.Guid == instGuId);
            var translateErrors = new List<MeasurementTranslateError>();
            
            // The translator builds a fresh structure object holding the parsed tests. Only those
            // tests are kept; identity and parameters come from the JSON entry through
            // AssignStructureObject.
            var retVal = translator.ParseToStructureObjectWithMeasurements(measurements,
                existingInstrument,
                instRegion[0].Id,
                instRegion[0].ChildMaskValue,
                out var strObject,
                translateErrors);

            // A non-None overall error adds a generic warning but does not stop processing of this
            // object.
            if (retVal.Error != TranslateErrors.None)
            {
                var indexOf = structureObjects.IndexOf(str);
                translateReasons.Add(new Warning(0).WithMetadata("context", "TranslatingMeasurement"));
            }

            IciStructureObject existingStructureObject = null;
            // The first entry with a GUID creates the object and records its parent; later entries
            // with the same GUID only add their tests to it.
            if (tmpStructureObjects.ContainsKey(str.GuId))
            {
                existingStructureObject = tmpStructureObjects[str.GuId];
            }
            else
            {
                existingStructureObject = AssignStructureObject(strObject, str);
                tmpStructureObjects.Add(existingStructureObject.Guid, existingStructureObject);
                tmpParentIds.Add(existingStructureObject.Guid, str.ParentId);
            }

            existingStructureObject.Tests.AddRange(strObject.Tests);

            if (translateErrors.Any())
            {
                foreach (var translateError in translateErrors)
                {
                    // Only measurement-type translator errors are reported, each as a warning
                    // caused by MeasurementNotCompatible; other error types are dropped.
                    switch (translateError.ErrorType)
                    {
                        case Ion.Sdk.Ici.Communication.Standard.BaseTranslator.ErrorType.Measurement:
                            translateReasons.Add(new Warning(0).WithMetadata("context", "TranslatingMeasurement")
                            .CausedBy(new Error.MeasurementNotCompatible().WithMessage("Current")));
                            break;

                        default:
                            break;
                    }
                }
            }
            // Runs after the tests are appended, so the date is applied again to every test the
            // merged object holds, including those from earlier entries.
            if (strObject.Tests.Any())
            {
                FixMeasurementDateTime(existingStructureObject);
            }

            if (str.FileAttachments.Any())
            {
                foreach (var file in str.FileAttachments)
                {
                    // Attachment names are resolved against the extraction folder and accepted
                    // only if the result stays inside that folder and exists. Otherwise a
                    // FileNotFound warning records the full path, and the object is kept without
                    // that file.
                    var fi = new FileInfo(Path.Combine(tmpDirectory, file.ToString()));
                    if (!IsInsideFolder(tmpDirectory, fi.FullName) || !fi.Exists)
                    {
                        translateReasons.Add(new Warning(0).CausedBy(
                            new Error.FileNotFound().WithMessage("Attachment missing in apat file!").WithMetadata("file", fi.FullName)));
                    }
                    else
                    {
                        var fileBytee = File.ReadAllBytes(fi.FullName);
                        existingStructureObject.Resources.Add(new IciProjectResource.File(fi.Name, "docs", fi));
                    }
                }
            }
            currentRow++;
            progressCallBack(currentRow, totalRows);
        }

        tmpStructureObjects.Where(x => x.Value.StructureObjectId == 0).Select(x => x.Key).ToList();

        // Linking waits until every object exists, so a child may come before its parent in the
        // export; a null, empty or "-1" parent marks a root.
        foreach (var pair in tmpParentIds)
        {
            if (string.IsNullOrEmpty(pair.Value) || pair.Value == "-1")
            {
                continue;
            }

            var parentObject = tmpStructureObjects[pair.Value];
            var currentObject = tmpStructureObjects[pair.Key];
            parentObject.Children.Add(currentObject);
            currentObject.Parent = parentObject;
        }

        // Only objects whose BaseObjectId was 0 go into the project's list directly; the rest are
        // reached through their parents' Children.
        outProject.StructureObjects.AddRange(tmpStructureObjects.Where(x => x.Value.StructureObjectId == 0)
            .Select(x => x.Value));

        // Warnings do not fail the Result; the caller gets the project together with all collected
        // reasons.
        return new Result<IciProject>().WithValue(outProject).WithReasons(translateReasons);
    }


    /// <summary>
    /// Builds the structure object from the JSON entry's ids, name, comment and parameters. A
    /// parameter that has both a single value V and a Values list adds two parameters with the same
    /// id.
    /// </summary>
    private IciStructureObject AssignStructureObject(IciStructureObject objectIn, JsonStructureObject jsonStructureObject)
    {
        var newItem = new IciStructureObject
        {
            StructureObjectId = jsonStructureObject.BaseObjectId,
            Guid = jsonStructureObject.GuId,
            Name = jsonStructureObject.Name,
            Comment = jsonStructureObject.Comment
        };

        foreach (var parameter in jsonStructureObject.Parameters)
        {
            if (parameter.V != null)
            {
                newItem.Parameters.Add(new IciBaseParameterWithGeneralValue(parameter.Id, parameter.V));
            }

            // List values are flattened into one string of id<@@>value pairs joined by "||":
            // values (1, a) and (2, b) give "1<@@>a||2<@@>b" once the trailing bars are trimmed.
            if (parameter.Values.Any())
            {
                var tmpVal = "";
                foreach (var valueOnly in parameter.Values)
                {
                    tmpVal = tmpVal + valueOnly.Id + "<@@>" + valueOnly.V + "||";
                }

                tmpVal = tmpVal.TrimEnd('|');
                newItem.Parameters.Add(new IciBaseParameterWithGeneralValue(parameter.Id, tmpVal));
            }
        }

        return newItem;
    }

    /// <summary>
    /// Compares full paths, so ".." segments are resolved before the prefix test, and the appended
    /// separator stops a sibling folder such as "tmp2" from matching the base "tmp". Case is
    /// ignored.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        var basePath = Path.GetFullPath(baseFolder);
        var separator = Path.DirectorySeparatorChar.ToString();
        if (!basePath.EndsWith(separator, StringComparison.Ordinal))
        {
            basePath += separator;
        }

        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Copies the object's parameter 261 value into parameter 1 of each single test's measurement,
    /// and into TestDateTime of each predefined inspection when the value parses as a date. Single
    /// throws unless the object has exactly one parameter 261 and each measurement has exactly one
    /// parameter 1.
    /// </summary>
    private void FixMeasurementDateTime(IciStructureObject strObject)
    {
        var date = (IciBaseParameterWithGeneralValue)strObject.Parameters.Single(x => x.ParameterId == 261); // set datetime

        foreach (var itm in strObject.Tests)
        {
            var test = itm as IciSingleTest;
            if (test != null)
            {
                var value = test.Measurement.Parameters.Single(x => x.ParameterId == 1) as IciBaseParameterWithGeneralValue;
                value.Value = date.Value;
            }
            else
            {
                var predefinedInspection = itm as IciPredefinedInspection;
                DateTime outTime;
                if (predefinedInspection != null && DateTime.TryParse(date.Value, out outTime))
                {
                    predefinedInspection.TestDateTime = outTime;
                }
            }
        }
    }

    /// <summary>
    /// Reads the instruments export from the extraction folder and deserializes it as a list with
    /// default settings.
    /// </summary>
    private List<JsonInstrument> GetInstruments(string folderIn)
    {
        var result = File.ReadAllText(folderIn + "\\" + _instrumentFile);
        return JsonConvert.DeserializeObject<List<JsonInstrument>>(result);
    }

    /// <summary>
    /// Structure objects need APatArrayConverter, so that id/value entries stored as JSON objects
    /// deserialize into JsonArrayIdVal.
    /// </summary>
    private List<JsonStructureObject> GetStructureObjects(string folderIn)
    {
        var result = File.ReadAllText(folderIn + "\\" + _structureObjectFile);
        return JsonConvert.DeserializeObject<List<JsonStructureObject>>(result,
            new APatArrayConverter());
    }

    /// <summary>
    /// Supports reading only; WriteJson throws NotSupportedException.
    /// </summary>
    private class APatArrayConverter : JsonConverter<JsonArrayIdVal>
    {
        public override void WriteJson(JsonWriter writer, JsonArrayIdVal value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Collects the token values between StartObject and EndObject, property names included, so
        /// {"7":"abc"} yields ["7", "abc"] and becomes Id "7", V "abc". Any other count of tokens,
        /// a JSON null or a token that is not an object gives null.
        /// </summary>
        public override JsonArrayIdVal ReadJson(JsonReader reader, Type objectType, JsonArrayIdVal existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonToken.StartObject)
            {
                var tempVal = new List<string>();
                reader.Read();
                while (reader.TokenType != JsonToken.EndObject)
                {
                    tempVal.Add(reader.Value.ToString());
                    reader.Read();
                }

                if (tempVal.Count == 2)
                {
                    return new JsonArrayIdVal()
                    {
                        Id = tempVal[0],
                        V = tempVal[1],
                    };
                }
                return null;
            }

            return null;
        }
    }
}
