/*
 * Reads an exported XML file into a PatLinkData object in two passes over the root element's
 * children. First every Instrument element with an Id is turned into a StructureInstrument and
 * registered under its numeric id. Then each Results element is read into a raw record by matching
 * property names, grouped with earlier rows by that record's GetGuId key, linked to instruments by
 * id, and stored as one function on its patient object. Because all instruments are registered
 * before any result is read, a result may refer to an instrument listed after it in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.BaseStructures;
using System.Reflection;

namespace Ion.Translator.PtLiPro
{
    public class PatLinkProDataParser : IObsoleteSoftwareRawDataParser<PatLinkData>
    {
        private readonly IInstrumentFile _instrumentFile;

        public PatLinkProDataParser(IInstrumentFile instrumentFile)
        {
            _instrumentFile = instrumentFile;
        }
        /// <summary>
        /// Text is decoded as UTF-8, stripped by CleanInvalidXmlChars and then parsed, so a few
        /// stray control characters no longer make XElement.Parse throw. Any other malformed
        /// content, such as a missing required element or non-numeric text in an integer field,
        /// throws and no partial data is returned.
        /// </summary>
        public PatLinkData GetObsoleteSoftwareRawData(FileInfo fileInfo, string instrumentProfileCode)
        {
            PatLinkData data = new PatLinkData();
            // Maps each grouping key to its patient object, so repeated Results rows for one key
            // add functions to a single object, while ObjectList keeps the order in which each key
            // first appeared.
            Dictionary<string, PatLinkObject> patients = new Dictionary<string, PatLinkObject>();

            using (FileStream fileStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read))
            {
                // read content of file
                string content = "";
                using (StreamReader sr = new StreamReader(fileStream, System.Text.Encoding.UTF8))
                {
                    content = sr.ReadToEnd();
                }

                // parse xml-markup-content
                XElement dataset = XElement.Parse(CleanInvalidXmlChars(content));

                // get known PatLink-Instruments
                foreach (XElement el in dataset.Elements("Instrument"))
                {
                    // An Instrument element with no Id is skipped entirely. One that has an Id
                    // must also contain Name, MIName, Serial, FwVersion and CalibrationDate,
                    // otherwise reading .Value throws.
                    if (el.Element("Id") != null)
                    {

                        DateTime caldate;
                        // CalibrationDate is in format "27.1.2016"; a date in another form is
                        // read in the current culture. It must exist as an element. An
                        // unparsable value is replaced by 2015-12-01 instead of failing.
                        if (!DateTime.TryParseExact(el.Element("CalibrationDate").Value, "d.M.yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out caldate)
                            && !DateTime.TryParse(el.Element("CalibrationDate").Value, out caldate))
                        {
                            caldate = new DateTime(2015, 12, 1);
                        }

                        // get an instrumentId to create structure instrument
                        var id = Convert.ToInt32(el.Element("Id").Value);
                        // The name gets a fixed "Patlink " prefix, so an element Name of "X1"
                        // becomes "Patlink X1". HwVersion and ProfileCode are constants and do not
                        // come from the file.
                        StructureInstrument structureInstrument = new StructureInstrument(true)
                        {
                            Name = "Patlink " + el.Element("Name").Value,
                            MiName = el.Element("MIName").Value,
                            CalibrationDate = caldate,
                            SerialNumber =  el.Element("Serial").Value,
                            HwVersion = "VirHV01",
                            SwVersion = el.Element("FwVersion").Value,
                            ProfileCode = "AZAA"
                        };
                        data.AddStructureInstrument(id, structureInstrument);
                    }
                }

                // get all results
                foreach (XElement el in dataset.Elements("Results"))
                {
                    PatLinkRawObject raw = new PatLinkRawObject();

                    // all names of profile code to fetch values from dataset
                    foreach (PropertyInfo pi in raw.GetType().GetProperties())
                    {
                        if(el.Element(pi.Name) != null)
                        {
                            string value = el.Element(pi.Name).Value;
                            if (!String.IsNullOrEmpty(value)) // check if property is empty
                            {
                                if (pi.PropertyType == typeof(Int32))
                                {
                                    // Non-numeric text throws a FormatException here and aborts
                                    // the whole file.
                                    pi.SetValue(raw, Convert.ToInt32(value), index: null);
                                }
                                else if (pi.PropertyType == typeof(DateTime) || pi.PropertyType == typeof(Nullable<DateTime>))
                                {
                                    DateTime result;
                                    // Unlike the calibration date, this format needs two-digit day
                                    // and month and has no culture fallback, so a value such as
                                    // 5.3 with a year fails and throws.
                                    if (!DateTime.TryParseExact(value, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
                                    {
                                        throw new Exception("GetObsoleteSoftwareRawData :: HookedOn :: Can not parse Date-Time!");
                                    }
                                    pi.SetValue(raw, result, index: null);
                                }
                                else if (pi.PropertyType == typeof(String))
                                {
                                    pi.SetValue(raw, value, index: null);
                                }
                            }
                        }
                    }

                    // The raw record's key decides whether this row starts a new patient or joins
                    // one already seen.
                    var guid = raw.GetGuId();

                    PatLinkObject obj = null;
                    // is this measurement of another patient or is it the same patient?
                    // use unique guid to check
                    if (!patients.ContainsKey(guid))
                    {
                        obj = new PatLinkObject(raw);
                        patients.Add(raw.GetGuId(), obj);
                        data.ObjectList.Add(obj);
                    }
                    else
                    {
                        obj = patients[guid];
                    }


                    // Only ids above -1 are looked up, and they must already exist in
                    // InstDictionary. For later rows of the same patient these assignments replace
                    // the instrument set by earlier rows.
                    if (raw.InstrumentId > -1)
                    {
                        obj.Instrument = data.InstDictionary[raw.InstrumentId];
                    }
                    if (raw.InstrumentId2 > -1)
                    {
                        obj.Instrument2 = data.InstDictionary[raw.InstrumentId2];
                    }


                    // Each Results element produces exactly one function, filled only from the
                    // elements that are present.
                    PatLinkSingleFunction single = new PatLinkSingleFunction();
                    if (el.Element("FunctionStatus") != null)
                    {
                        // A FunctionStatus element that is present but not numeric throws.
                        single.FunctionStatus = Convert.ToInt32(el.Element("FunctionStatus").Value);
                    }

                    if (el.Element("Limit") != null)
                    {
                        single.Limit = el.Element("Limit").Value;
                    }
                    if (el.Element("Result") != null)
                    {
                        single.Result = el.Element("Result").Value;
                    }
                    if (el.Element("Quantity") != null)
                    {
                        single.Quantity = el.Element("Quantity").Value;
                    }

                    // i runs from 1 to 7, so only parameter1 through parameter7 are read and any
                    // higher-numbered tags are ignored.
                    for (int i = 1; i < 8; i++)
                    {
                        // name of nearly unknown xml paramter tags
                        string tag = "parameter" + i;
                        string ntag = tag + "Name";

                        // fetch possible existing value
                        string value = (string)el.Element(tag);
                        // The explicit string cast gives null for a missing element instead of
                        // throwing, so the name may be null.
                        string name = (string)el.Element(ntag);

                        // if value exists add to current function
                        if(!String.IsNullOrEmpty(value) && !String.IsNullOrWhiteSpace(value))
                        {
                            // The tag's own number is stored as the index, so gaps stay visible:
                            // if only parameter2 and parameter5 have values, the list holds
                            // entries 2 and 5.
                            single.ParameterList.Add(new PatLinkParameter(i, value, name));
                        }
                    }

                    // ready, add function of current measurement
                    obj.Functions.Add(single);
                }

                // clean up
                fileStream.Close();
            }

            return data;
        }

        // sanitize the input before XML parsing
        // valid character range: # x9 | # xA | # xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF] 
        public static string CleanInvalidXmlChars(string text)
        {
            string re = @"[^\x09\x0A\x0D\x20-\uD7FF\uE000-\uFFFD\uD800-\uDFFF]";
            return Regex.Replace(text, re, "");
        }


        public IEnumerable<StructureInstrument> GetStructureInstruments(FileInfo fileInfo)
        {
            throw new NotImplementedException();
        }
    }
}
