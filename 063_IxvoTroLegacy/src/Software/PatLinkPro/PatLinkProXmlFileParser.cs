/*
 * Reads a PatLink Pro XML export into a PatLinkData, which TranslateInstrumentStructure later
 * walks through its ObjectList. The whole file is read as UTF-8 and parsed at once, then two
 * passes run over the root's children in a fixed order. First, each Instrument element with an Id
 * becomes a StructureInstrument registered under that number. Then each Results element is mapped
 * onto a PatLinkRawObject by property name, and rows that share one GetGuId key are merged into a
 * single PatLinkObject. Each row also adds one PatLinkSingleFunction holding its status, limit,
 * result, quantity and up to seven parameters.
 */
using IxvoTro.Legacy.Models;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;
using System.IO;

namespace IxvoTro.Legacy.Software.PatLinkPro
{
    internal class PatLinkProXmlFileParser : ILegacySoftwareParsePatLinkPro
    {
        public PatLinkData ParseLegacyRawData(FileInfo fileIn)
        {
            var patLinkData = new PatLinkData();

            var setList = new Dictionary<string, PatLinkObject>();

            // FileMode.Open throws if the file does not exist, so no empty result is returned for
            // a missing path.
            using (var fs = File.Open(fileIn.FullName, FileMode.Open, FileAccess.Read))
            {
                var xStr = "";
                using (var streamReader = new StreamReader(fs, System.Text.Encoding.UTF8))
                {
                    xStr = streamReader.ReadToEnd();
                }
                var root = XElement.Parse(xStr);

                #region instruments

                foreach (var instEle in root.Elements("Instrument"))
                {
                    // Instrument elements without an Id are skipped entirely. For those with one,
                    // only Id is checked, so the other child elements read below are expected to
                    // be present.
                    if (instEle.Element("Id") != null)
                    {
                        // CalibrationDate is in format "27.1.2016"
                        if (!DateTime.TryParseExact(instEle.Element("CalibrationDate").Value, "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var instCalibrationDate)
                            && !DateTime.TryParse(instEle.Element("CalibrationDate").Value, out instCalibrationDate))
                        {
                            // This fallback date is used when the calibration date cannot be
                            // parsed. A date in another form is read in the current culture.
                            instCalibrationDate = new DateTime(2015, 12, 01);
                        }

                        // Convert.ToInt32 throws on a non-numeric Id, which aborts the whole
                        // parse.
                        int id = Convert.ToInt32(instEle.Element("Id").Value);

                        StructureInstrument si = new StructureInstrument(true)
                        {
                            Name = "Patlink " + instEle.Element("Name").Value,
                            MiName = instEle.Element("MIName").Value,
                            CalibrationDate = instCalibrationDate,
                            SerialNumber = instEle.Element("Serial").Value,
                            HwVersion = "VirHV01",
                            SwVersion = instEle.Element("FwVersion").Value,
                            ProfileCode = "AZAA"
                        };
                        patLinkData.AddStructureInstrument(id, si);
                    }
                }
                #endregion

                #region results

                foreach (var setEle in root.Elements("Results"))
                {
                    var raw = new PatLinkRawObject();

                    // Each public property of PatLinkRawObject is filled from a child element with
                    // exactly the same name. Absent or empty elements leave the property at its
                    // default, and properties of other types are never set.
                    foreach(var pInfo in raw.GetType().GetProperties())
                    {
                        if (setEle.Element(pInfo.Name) != null)
                        {
                            var sVal = setEle.Element(pInfo.Name).Value;

                            if(!String.IsNullOrEmpty(sVal))
                            {

                                if (pInfo.PropertyType == typeof(int))
                                {
                                    pInfo.SetValue(raw, Convert.ToInt32(sVal));
                                }
                                else if (pInfo.PropertyType == typeof(DateTime) || pInfo.PropertyType == typeof(DateTime?))
                                {
                                    // Result dates must match "dd.MM.yyyy" in the invariant
                                    // culture, with no fallback. Unlike the instrument calibration
                                    // date, a failed parse throws and stops reading the file.
                                    var result = DateTime.TryParseExact(
                                        sVal,
                                        "dd.MM.yyyy",
                                        CultureInfo.InvariantCulture,
                                        DateTimeStyles.None,
                                        out var readValueDT);

                                    if (!result)
                                    {
                                        throw new Exception("GetObsoleteSoftwareRawData :: HookedOn :: Can not parse Date-Time!");
                                    }

                                    pInfo.SetValue(raw, readValueDT);
                                }
                                else if (pInfo.PropertyType == typeof(string))
                                {
                                    pInfo.SetValue(raw, sVal);
                                }
                            }
                        }
                    }

                    // Rows with the same key describe one appliance test object. Only the first
                    // row's raw values build the PatLinkObject, and ObjectList keeps the order in
                    // which keys are first seen.
                    var id = raw.GetGuId();
                    PatLinkObject patLinkObject = null;

                    //create the appObject (parent), but only if it doesnt exist
                    if (!setList.ContainsKey(id))
                    {
                        patLinkObject = new PatLinkObject(raw);
                        setList.Add(raw.GetGuId(), patLinkObject);

                        patLinkData.ObjectList.Add(patLinkObject);
                    }
                    else
                    {
                        patLinkObject = setList[id];
                    }

                    // add correcponding instrument
                    if (raw.InstrumentId > -1)
                    {
                        patLinkObject.Instrument = patLinkData.InstDictionary[raw.InstrumentId];
                    }

                    // add correcponding second instrument - if we have structure data
                    if (raw.InstrumentId2 > -1)
                    {
                        patLinkObject.Instrument2 = patLinkData.InstDictionary[raw.InstrumentId2];
                    }

                    //now we have to use PatObject, because we need to add child to this particular PATObject (set or single test)
                    var phySingle = new PatLinkSingleFunction();

                    if (setEle.Element("FunctionStatus") != null)
                    {
                        phySingle.FunctionStatus = Convert.ToInt32(setEle.Element("FunctionStatus").Value);
                    }

                    if (setEle.Element("Limit") != null)
                    {
                        phySingle.Limit = setEle.Element("Limit").Value;
                    }

                    if (setEle.Element("Result") != null)
                    {
                        phySingle.Result = setEle.Element("Result").Value;
                    }

                    if (setEle.Element("Quantity") != null)
                    {
                        phySingle.Quantity = setEle.Element("Quantity").Value;
                    }

                    // we have to use for cycle because LINQ can not resolve element name which is generated by other function
                    for (int i = 1; i < 8; i++)
                    {
                        var valName = "parameter"+i.ToString();
                        var valUnit = valName+"Name";

                        var pVal = (string)setEle.Element(valName);
                        var pUnit = (string)setEle.Element(valUnit);

                        // Blank or whitespace values are dropped, but the original index i is
                        // kept. For example, if only parameter1 and parameter3 are filled, the
                        // list holds entries numbered 1 and 3.
                        if (!String.IsNullOrEmpty(pVal) && !String.IsNullOrWhiteSpace(pVal))
                        {
                            phySingle.ParameterList.Add(new PatLinkParameter(i, pVal, pUnit));
                        }
                    }

                    // Functions are appended in document order of the Results rows.
                    patLinkObject.Functions.Add(phySingle);
                }
                #endregion

                fs.Close();
            }
            return patLinkData;
        }
    }
}
