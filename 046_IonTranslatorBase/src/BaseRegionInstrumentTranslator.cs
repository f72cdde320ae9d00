/*
 * Loads the instrument-to-region map from InstrumentRegionTranslated.xml embedded in this
 * assembly. Each InstrumetRegionMap element becomes a BaseInstrumentRegionData with its name,
 * code, master region and child mask. The method returns null when the resource cannot be found.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using System.IO;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;

namespace Ion.Translator.Base
{
    public class BaseRegionInstrumentTranslator : IBaseRegionInstrumentTranslator
    {
        /// <summary>
        /// Загрзука регионнного транслятра
        /// </summary>

        public List<BaseInstrumentRegionData> LoadRegionTranslator()
        {
            // With this class's namespace the exact resource name is
            // "Ion.Translator.Base.RegionTranslator.InstrumentRegionTranslated.xml".
            string asmname = typeof(BaseRegionInstrumentTranslator).Namespace + ".RegionTranslator.";
            string fileStr = "InstrumentRegionTranslated.xml";
            Assembly asm = Assembly.GetExecutingAssembly();
            // This check only tests the name's ending, while the stream below opens the exact
            // name. A resource stored under a different prefix passes here but yields a null
            // stream, which returns null below.
            if (!asm.GetManifestResourceNames().Any(x => x.EndsWith(fileStr)))
            {
                return null;
            }
            List<BaseInstrumentRegionData> retDr = new List<BaseInstrumentRegionData>();
            using (Stream stream = asm.GetManifestResourceStream(asmname + fileStr))
            {
                if (stream == null)
                {
                    return null;
                }
                XElement xml = XElement.Load(stream);
                foreach (XElement xel in xml.Elements("InstrumetRegionMap"))
                {

                    // All four elements are required: a missing one causes a
                    // NullReferenceException and a non-integer region value causes a
                    // FormatException.
                    retDr.Add(new BaseInstrumentRegionData()
                    {
                        Name = xel.Element("Name").Value,
                        Code = xel.Element("Code").Value,
                        RegionId = Convert.ToInt32(xel.Element("MasterRegion").Value),
                        ChildMasValue = Convert.ToInt32(xel.Element("ChildRegionMask").Value)
                    });
                }
                stream.Close();
            }
            return retDr;
        }



    }
}
