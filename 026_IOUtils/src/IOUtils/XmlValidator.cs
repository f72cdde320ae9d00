/*
 * Validates an XDocument against a schema read from an embedded resource string, and collects
 * error-severity messages, with line numbers where available, into the Error builder. ValidateXML
 * resets Error on each call and runs XDocument.Validate with ValidationEventHandler as the
 * callback. It returns true only when nothing was appended, and catches any exception, appending
 * its message instead. Dispose only drops the reference to the document.
 */
using System;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Schema;
using xml = System.Xml.Schema;
using userXml = System.Xml;
using InterLayer.Core;


namespace IOUtils
{
    public class XmlValidator : IDisposable
    {
        public XDocument Doc { get; set; }
        public StringBuilder Error { get; private set; }

        public XmlValidator(XDocument _doc)
        {
            Doc = _doc;
        }

        /// <summary>
        /// Warnings reach the handler but are not recorded, so a document with only warnings
        /// validates as true.
        /// </summary>
        public bool ValidateXML()
        {
            try
            {
                Error = new StringBuilder();

                Uri UriDir = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                string localPath = UriDir.LocalPath;
                
                xml.XmlSchemaSet schemaSet = new xml.XmlSchemaSet();
                xml.XmlSchema schem;
                using (StringReader stringReader = new StringReader(Properties.Resources.padf_xsd))
                {
                    schem = System.Xml.Schema.XmlSchema.Read(stringReader, null);
                }

                schemaSet.Add(schem);
                Doc.Validate(schemaSet, new xml.ValidationEventHandler(ValidationEventHandler));
                schemaSet = null;
                if (Error.Length == 0)
                    return true;
                else
                    return false;
            }
            catch (System.Exception ExpErr)
            {
                // The exception's message is recorded like a validation error, so callers see it
                // in Error alongside the false result.
                Error.AppendLine("Error:: " + ExpErr.Message);
                return false;
            }
        }

        public void ValidationEventHandler(Object sender, xml.ValidationEventArgs e)
        {
            // Converting Severity to text and back gives the same enum value, so this step only
            // filters down to errors.
            if (xml.XmlSeverityType.TryParse(e.Severity.ToString(), out xml.XmlSeverityType SeverityTypes))
            {
                if (SeverityTypes == xml.XmlSeverityType.Error)
                {
                    if (sender is XElement)
                    {
                        userXml.IXmlLineInfo xElement = sender as XElement;
                        int row = xElement.HasLineInfo() ? xElement.LineNumber : 0;
                        // LineNumber is 0 when the node has no line info, for example when the
                        // document was loaded without LoadOptions.SetLineInfo.
                        Error.AppendLine("Line:" + xElement.LineNumber.ToString() + " ::" + e.Message);
                        return;
                    }
                    else if (sender is XAttribute)
                    {
                        userXml.IXmlLineInfo xAttribute = sender as XAttribute;
                        int row = xAttribute.HasLineInfo() ? xAttribute.LineNumber : 0;
                        Error.AppendLine("Line:" + xAttribute.LineNumber.ToString() + " ::" + e.Message);
                        return;
                    }
                    else
                        Error.AppendLine("Line: dont know ::" + e.Message);
          
                }
            }
        }


        /// <summary>
        /// After Dispose, Doc is null, so a later ValidateXML call fails inside its try block and
        /// returns false.
        /// </summary>
        public void Dispose()
        {
            Doc = null;
        }
    }
}
