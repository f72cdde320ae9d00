/*
 * Verifies a saved report file. The XML is loaded with whitespace intact, CRCheck extracts the
 * content, and that content is tested against the CRC for the root Id, with a mismatch logged and
 * raised as a message-box exception.
 */
using System;
using System.Xml.Linq;
using Manager.Util;
using Manager.Util.Exceptions;
using InterLayer.Common;
using System.Security.Cryptography;
using ResourceDealer;

namespace Manager.AppUtility
{
    public static class Checker
    {
        public static void ReportChecking(string fileName)
        {
            XDocument doc = XDocument.Load(fileName, LoadOptions.PreserveWhitespace);
            CRCheck crCheck = new CRCheck();
            string content = crCheck.getContentForElsalixReportCrcChecking(doc.ToString());
            // Skipped when Constants.Nadstandard is true; the root must carry the Id attribute, or
            // reading its Value throws.
            if (!Constants.Nadstandard &&
                !crCheck.CheckReportContentWithCrc(
                doc.Root.Attribute(MStructure.Id.StringValue).Value,
                content))
            {
                Manager.Util.MLogger.WriteError("crc error on report", true);
                throw new MessageBoxException(ResourceDealer.Properties.Messages.CorruptedReport);
            }
        }
    }
}
