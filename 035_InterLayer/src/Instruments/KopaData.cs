/*
 * Carries the three KopaData text fields between XML and SQLite rows. ToXml writes only non-empty
 * fields. FromXml and WriteFromSqlite set a field only when its source element or column holds a
 * value. WriteFromSqlite therefore fills an existing instance in place, and absent or empty
 * columns leave the earlier values intact.
 */
using SmartHelpers;
using System;
using System.Data;
using System.Xml.Linq;

namespace InterLayer.Instruments
{
    [Serializable]
    public class KopaData
    {
        public string KopaItemCode { get; set; }
        public string KopaItemName { get; set; }
        public string IsObsolete { get; set; }
        public string KopaShortItemName { get; set; }

        public KopaData() { }
        /// <summary>
        /// This copy constructor copies the code, name and short name fields.
        /// </summary>
        public KopaData(KopaData kopaData)
        {
            KopaItemCode = kopaData.KopaItemCode;
            KopaItemName = kopaData.KopaItemName;
            KopaShortItemName = kopaData.KopaShortItemName;
        }

        public XElement ToXml()
        {
            var infoData = new XElement("KopaData");

            // An empty or null field produces no child element, so the result can be an empty
            // KopaData element.
            if(!string.IsNullOrEmpty(KopaItemCode))
            {
                infoData.Add(new XElement("KopaItemCode", KopaItemCode));
            }
            if(!string.IsNullOrEmpty(KopaItemName))
            {
                infoData.Add(new XElement("KopaItemName", KopaItemName));
            }
            if(!string.IsNullOrEmpty(KopaShortItemName))
            {
                infoData.Add(new XElement("KopaShortItemName", KopaShortItemName));
            }

            return infoData;
        }

        public static KopaData FromXml(XElement xElement)
        {
            var infoData = new KopaData();

            if (!xElement.Element("KopaItemCode").IsObjNullOrEmpty())
            {
                infoData.KopaItemCode = xElement.Element("KopaItemCode").Value;
            }
            if (!xElement.Element("KopaItemName").IsObjNullOrEmpty())
            {
                infoData.KopaItemName = xElement.Element("KopaItemName").Value;
            }
            if (!xElement.Element("KopaShortItemName").IsObjNullOrEmpty())
            {
                infoData.KopaShortItemName = xElement.Element("KopaShortItemName").Value;
            }

            return infoData;
        }


        public static void WriteFromSqlite(KopaData kopaData, DataRow row)
        {
            // The check for the column lets tables without a given column pass through. A DBNull
            // value turns into an empty string and is skipped the same way.
            if (row.Table.Columns.Contains("KopaItemCode") && !string.IsNullOrEmpty(row["KopaItemCode"].ToString()))
            {
                kopaData.KopaItemCode = row["KopaItemCode"].ToString();
            }
            if (row.Table.Columns.Contains("KopaItemName") && !string.IsNullOrEmpty(row["KopaItemName"].ToString()))
            {
                kopaData.KopaItemName = row["KopaItemName"].ToString();
            }
            if (row.Table.Columns.Contains("KopaShortItemName") && !string.IsNullOrEmpty(row["KopaShortItemName"].ToString()))
            {
                kopaData.KopaShortItemName = row["KopaShortItemName"].ToString();
            }
        }
    }
}
