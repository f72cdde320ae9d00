using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ionic.Crc;

namespace Manager.Util
{
    /// <summary>
    /// Checksum of the XML files that the program writes (project .padf, autotest templates,
    /// custom inspections, report lists, report templates). The checksum is stored in the Id
    /// attribute of the root element; it covers the checked element without that attribute, so
    /// saving computes it before setting Id and loading recomputes it from the saved text.
    /// </summary>
    public class CRCheck
    {
        /// <summary>
        /// Content of the project document (root Database) that the checksum covers.
        /// </summary>
        public string getContentForElsalixCrcChecking(string xml)
        {
            return getContentForElsalixCrcChecking(xml, MStructure.Database.StringValue);
        }

        /// <summary>
        /// Content of the element named rootName (the root itself or, when the root has another
        /// name, its first descendant of that name) without the root Id attribute, written
        /// without formatting, so the declaration, indentation and the stored checksum do not
        /// change it.
        /// </summary>
        public string getContentForElsalixCrcChecking(string xml, string rootName)
        {
            XElement root = XDocument.Parse(xml).Root;
            root.Attribute(MStructure.Id.StringValue)?.Remove();

            XElement checkedElement = root.Name.LocalName == rootName
                ? root
                : root.Descendants().FirstOrDefault(x => x.Name.LocalName == rootName) ?? root;
            return checkedElement.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Content of a demo project: the same document without its Header, so a demo file that
        /// ships with the program keeps its checksum whichever version stamped the header.
        /// </summary>
        public string getContentForDemoCrcChecking(string xml)
        {
            XElement root = XDocument.Parse(xml).Root;
            root.Attribute(MStructure.Id.StringValue)?.Remove();
            root.Element(MStructure.Header.StringValue)?.Remove();
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Content of a report template (root WizardData) that the checksum covers.
        /// </summary>
        public string getContentForElsalixReportCrcChecking(string xml)
        {
            return getContentForElsalixCrcChecking(xml, MStructure.Wizard_ROOTElement.StringValue);
        }

        /// <summary>
        /// CRC-32 of the UTF-8 bytes of the content, as eight hexadecimal digits.
        /// </summary>
        public string ComputeCRC(string content)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(content ?? string.Empty)))
            {
                return new CRC32().GetCrc32(stream).ToString("X8");
            }
        }

        public bool CheckContentWithCrc(string crc, string content)
        {
            return string.Equals(crc, ComputeCRC(content), StringComparison.OrdinalIgnoreCase);
        }

        public bool CheckReportContentWithCrc(string crc, string content)
        {
            return CheckContentWithCrc(crc, content);
        }
    }
}
