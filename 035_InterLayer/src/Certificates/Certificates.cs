/*
 * Holds certificates that carry a region code, a 64-bit mask value and a file name. A certificate
 * can be built directly, read from an XML element, or read from a row of the ReportCertificates
 * SQLite table. The Certificates collection loads each "Certificate" element found under a
 * "Certificates" child and writes the same layout back. It saves to the configured file only when
 * validation reports no errors. It also builds a tree node per certificate with informational
 * child nodes and ORs every member's mask into one combined mask.
 */
using SqlLiteIxvoTro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SmartHelpers;
using InterLayer.Common.Errors;
using InterLayer.BaseClasses.Regions;
using InterLayer.BaseClasses.Interfaces;
using InterLayer.Core;
using System.Data;

namespace InterLayer.Certificates
{
    [Serializable]
    public class Certificate : CoreEntity<Certificate>
    {
        #region TAG
        private const string TAG = "Certificate:CoreEntity<Certificate>";
        #endregion
        #region Properties
        public string RegionCode { get; set; }
        public Int64 MaskValue { get; set; }
        public string FileName { get; set; }
        #endregion

        #region Constructors
        public Certificate(int id, string name) : base(id, name)
        {
        }

        public Certificate(int id, string name, Certificate parrent) : base(id, name, parrent)
        {
        }

        /// <summary>
        /// Used only by FromDataRow; base(row) takes no parent, so the parent is assigned
        /// afterwards.
        /// </summary>
        private Certificate(DataRow row, Certificate parrent) : base(row)
        {
            Parrent = parrent;
        }
        #endregion

        #region ClassMethods

        public override string ToString()
        {
            // For example, Name "Basic" and Id 3 give "Basic: 3".
            return Name + ": " + Id.ToString();
        }

        public CTreeNode ToTreeViewNodes(CTreeNode parrentNode, bool coloring)
        {
            throw new NotImplementedException();
        }

        public override SavableErrors IsSavable()
        {
            // Returns an empty error list, so a certificate on its own reports no errors.
            return new SavableErrors();
        }

        public Wizard.WizardParameters.WizardParameters WizardParameters
        {
            get
            {
                // Nothing is cached here: every read calls IntLayer.WizardParameters(this) again,
                // so ToTreeViewStructure and GetEmptyCertificates may fetch it twice per
                // certificate.
                return InterLayer.IntLayer.WizardParameters(this);
            }
        }
        #endregion

        #region Static Methods

        public static Certificate GetById(int id)
        {
            return InterLayer.IntLayer.Certificates.GetById(id);
        }

        public static Certificate FromXML(XElement xElement)
        {
            // The Id attribute must exist and hold integer text, or Convert.ToInt32 throws.
            var id = Convert.ToInt32(xElement.Attribute("Id").Value);
            var name = xElement.Element("Name").Value;
            var cerf = new Certificate(id, name);
            cerf.Caption = xElement.Element("Caption").Value;
            cerf.Description = xElement.Element("Description").Value;
            // Every element read here except InRegions and regionCode must be present, or Value throws.
            // RegionCode is read back from the element written by ToXML, and stays null if it is missing.
            cerf.RegionCode = (string)xElement.Element("regionCode");
            // Parsed as Int64 from the decimal text that ToXML writes.
            cerf.MaskValue = Convert.ToInt64(xElement.Element("maskValue").Value);
            cerf.FileName = xElement.Element("fileName").Value;
            // The InRegions element is optional because ToXML omits it when there are no regions.
            if (!SmartHelpers.StringExtension.IsObjNullOrEmpty(xElement.Element("InRegions")))
            {
                cerf.InRegions = new SimpleRegions(xElement.Element("InRegions"));
            }
            cerf.Parrent = null; //Reset parrent, to be overriden when need to, preventing resseting the tree structure upon loosing the data
            return cerf;
        }
        #endregion

        #region NonStatic methods  
        public XElement ToXML(string baseElement)
        {
            // Element names and their casing must match the names FromXML reads, or a saved file
            // cannot be loaded back.
            var root = new XElement(baseElement, new XAttribute("Id", Id));
            root.Add(new XElement("Name", Name));
            // A null RegionCode is written as an empty element, so after a save and load it comes
            // back as an empty string rather than null.
            root.Add(new XElement("regionCode", RegionCode ?? String.Empty));
            root.Add(new XElement("maskValue", MaskValue));
            root.Add(new XElement("fileName", FileName));
            root.Add(new XElement("Caption", Caption));
            root.Add(new XElement("Description", Description));
            if (InRegions.Any())
                root.Add(InRegions.ToRegionXml("InRegions"));
            return root;
        }
        #endregion


        #region Deserialization
        /// <summary>
        /// This initializer sets only RegionCode and FileName from the row. A DBNull column gives
        /// an empty string through ToString, and a missing column makes the DataRow indexer throw.
        /// </summary>
        public static Certificate FromDataRow(DataRow sqlDataRow)
        {
            return new Certificate(sqlDataRow, null)
            {
                RegionCode = sqlDataRow["RegionCode"].ToString(),
                FileName = sqlDataRow["FileName"].ToString()
            };
        }
        #endregion

    }
    public class Certificates : CoreEntities<Certificate, Certificates>, IMaskInterface
    {
        #region Class and Member Variables
        public const string c_root = "Certificates";
        public const string c_element = "Certificate";
        #endregion

        public override SavableErrors SaveList()
        {
            // When any error is reported, the file is left untouched and the errors are returned
            // to the caller.
            var errors = IsSavable(true);
            if (errors.Count == 0)
                ToXml().Save(AppConfigInstance.XmlAppConfig.Certificates.XMLBaseCertificatesFilePath);
            return errors;
        }

        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            // The element must contain a "Certificates" child; otherwise Element returns null and
            // the Elements call on it throws.
            var Root = element.Element(c_root).Elements(c_element);
            foreach (var certificate in Root)
            {
                // Loaded certificates are appended, and this method does not clear the collection
                // first.
                Add(Certificate.FromXML(certificate));
            }

        }
        public override XElement ToXml()
        {
            // Certificates are wrapped in a "Certificates" child under the base node, which is the
            // layout LoadFromXml expects.
            XElement root = CreateBaseXmlNode(ObjectHeaderDataValues, ("MeasurementsObjects"));
            var topRoot = new XElement(c_root);
            foreach (var certificate in this)
            {
                topRoot.Add(certificate.ToXML(c_element));
            }
            root.Add(topRoot);
            return root;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // A placeholder certificate with id -1 is tagged on the root node so the root can be
            // told apart from real certificates.
            var topNode = new Certificate(-1, c_root);

            var thisToTree = new CTreeNode(topNode.Name);
            thisToTree.Tag = topNode;

            foreach (var certificate in this)
            {
                var CertNode = new CTreeNode(string.Format("{0}", certificate.Name));
                // The certificate node's Name is its id as text, and its info children use
                // prefixed names. For id 7 these are "CerDesc.7", "CerDesc.FileName.7" and
                // "CerDesc.NumDescr.7". Only certificate nodes carry a Tag; info nodes have a null
                // Tag.
                CertNode.Name = certificate.Id.ToString();

                // For example, Id 7, Name "Basic" and MaskValue 4 give "Basic [Id = 7, maskValue =
                // 4]".
                var Description = new CTreeNode(string.Format("{1} [Id = {0}, maskValue = {2}]", certificate.Id, certificate.Name, certificate.MaskValue));
                Description.Name = string.Format("CerDesc.{0}", certificate.Id);
                Description.Tag = null;
                CertNode.Nodes.Add(Description);

                var fileName = new CTreeNode(string.Format("File: [{0}.xml]", certificate.FileName));
                fileName.Name = string.Format("CerDesc.FileName.{0}", certificate.Id);
                fileName.Tag = null;
                CertNode.Nodes.Add(fileName);

                // A null parameter collection produces an error node instead of a parameter count.
                if (certificate.WizardParameters != null)
                {
                    var parrs = new CTreeNode(string.Format("{1} [Number of WizardParameters:{0}]", certificate.WizardParameters.Count, certificate.Name));
                    parrs.Name = string.Format("CerDesc.NumDescr.{0}", certificate.Id);
                    parrs.Tag = null;
                    CertNode.Nodes.Add(parrs);

                }
                else
                {
                    var parrs = new CTreeNode(string.Format("[ERROR! Certificate empty:{0}]", certificate.Name));
                    parrs.Name = string.Format("CerDesc.NumDescr.{0}", certificate.Id);
                    parrs.Tag = null;
                    CertNode.Nodes.Add(parrs);
                }
                CertNode.Tag = certificate;
                thisToTree.Nodes.Add(CertNode);
            }
            return thisToTree;
        }

        public Certificate GetByCaption(string Cap)
        {
            // Returns null when no caption matches, and SingleOrDefault throws when two or more
            // certificates share the caption.
            return this.SingleOrDefault(x => x.Caption == Cap);
        }

        #region entities
        public Int64 MaskValue
        {
            get
            {
                return CalculateRegionMask();
            }
        }

        public Int64 CalculateRegionMask()
        {
            // Starts at 0, so an empty collection yields 0; masks 1, 4 and 5 combine to 5.
            Int64 maskValue = 0;
            foreach (var certificate in this)
            {
                maskValue |= certificate.MaskValue;
            }
            return maskValue;
        }

        public List<Certificate> GetEmptyCertificates()
        {
            // A certificate counts as empty both when its parameters are null and when it has
            // none.
            return this.Where(x => x.WizardParameters == null || x.WizardParameters.Count == 0).ToList();
        }
        #endregion

        #region DataBaseInterface
        public override void LoadFromSqLite(string path)
        {
            bool withPasswordProtection;
            // The connection uses password protection only when password managing is set to
            // Integrated.
            withPasswordProtection = (AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated);

            SqLiteLogic database = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, withPasswordProtection, SqliteDataBaseType.GeneralDataBase);
            // Every row is read, and the resulting certificates are appended without clearing the
            // collection first.
            var table = database.GetDataTable("SELECT * FROM ReportCertificates");
            foreach (DataRow item in table.Rows)
            {
                var certificate = Certificate.FromDataRow(item);
                Add(certificate);
            }
        }
        #endregion
    }
}
