/*
 * Holds one retest entry, built either by parsing an SO XML element or by filling properties from
 * a RetestDates row. The owning FileData is kept so FileId always reads the owner's current Id,
 * which is assigned only after the file row is inserted.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SchedulerDataLayer
{
    public class RetestData
    {
        private FileData fileData;

        public RetestData(FileData fileData, XElement x)
        {
            this.fileData = fileData;
            Parse(x);
        }

        public RetestData(FileData fileData)
        {
            this.fileData = fileData;
        }

        public int Id { get; set; }
        public long FileId => fileData.Id;
        public string StructureObjectUniqueId { get; set; }
        public string BaseObjectId { get; set; }
        public DateTime RetestDate { get; set; }
        public DateTime TestDate { get; set; }
        public string Caption { get; set; }
        public string AppID { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
        public int Deleted { get; set; }
        public bool IsNew { get; set; }
        public bool UpdateNeeded { get; set; }

        public int Visible { get; set; }

        public FileData FileData => fileData;

        /// <summary>
        /// Reads P elements under the Ps child by their Id attribute, plus the SO's own Id
        /// attribute. A missing Ps makes prperies null and FirstOrDefault throws, so callers pass
        /// only elements already found to have that list. Missing or unparseable dates leave the
        /// default DateTime, missing text becomes empty, and Status stays 0 unless the S child
        /// parses as an integer. BaseObjectId and Description are not set here.
        /// </summary>
        private void Parse(XElement so)
        {
            try
            {
                var ps = so.Element("Ps");
                var prperies = ps?.Descendants("P");

                var Retestdate = prperies.FirstOrDefault(x => x.Attribute("Id").Value == "257");
                var Caption = prperies.FirstOrDefault(x => x.Attribute("Id").Value == "195");
                var AppId = prperies.FirstOrDefault(x => x.Attribute("Id").Value == "194");
                var Location = prperies.FirstOrDefault(x => x.Attribute("Id").Value == "212");
                var TestDate = prperies.FirstOrDefault(x => x.Attribute("Id").Value == "261");
                this.StructureObjectUniqueId = so.Attribute("Id").Value;

                DateTime dt;
                if (TryParseSOLRERELDateTime(Retestdate?.Value, out dt))
                    this.RetestDate = dt;
                if (TryParseSOLRERELDateTime(TestDate?.Value, out dt))
                    this.TestDate = dt;
                this.Location = Location?.Value ?? "";
                this.Caption = Caption?.Value ?? "";
                this.AppID = AppId?.Value ?? "";
                if (int.TryParse(so.Element("S")?.Value, out var status))
                    this.Status = status;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Tries the two day-first formats with the invariant culture, then falls back to
        /// current-culture parsing. On null or empty input, or when both attempts fail, it returns
        /// false with dateTime at DateTime.MinValue.
        /// </summary>
        public static bool TryParseSOLRERELDateTime(string date, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;
            string[] formatStrings = { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy" };
            if (string.IsNullOrEmpty(date))
            { 
                return false;
            }
            if (DateTime.TryParseExact(date, formatStrings, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                return true;
            }
            if (DateTime.TryParse(date, out dateTime))
            {
                return true;
            }
            return false;
        }
    }
}
