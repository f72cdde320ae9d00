/*
 * Keeps the list of wizard objects that belongs to one certificate. It loads the list from XML,
 * saves it as a file named after the certificate, and builds a display tree from it. Each object's
 * database pointer expands into a nested, blue-coloured structure-parameter subtree. Saving first
 * checks IsSavable and writes the file only when no errors come back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.Certificates;
using InterLayer.DBParameters;
using InterLayer.Wizard.WizardParameters;
using static InterLayer.InterLayer;

namespace InterLayer.Wizard
{
    public class WizardObjects : CoreEntities<WizardObject, WizardObjects>
    {
        /// <summary>
        /// Constructing without a certificate always throws; use the certificate constructor,
        /// because SaveList needs Certificate.FileName.
        /// </summary>
        public WizardObjects()
        {
            throw new Exception("Only for /Generics empty constructor!/");
        }

        public WizardObjects(Certificate certificate)
        {
            Certificate = certificate;
        }

        public Certificate Certificate { get; private set; }


        /// <summary>
        /// Adds one WizardObject per direct child element named WizardObject, appending to the
        /// current items without clearing them first.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            ItterateFromXmlChilds(element, this);
        }

        private void ItterateFromXmlChilds(XElement xNode, List<WizardObject> objIn)
        {
            foreach (XElement node in xNode.Elements("WizardObject"))
            {
                Add(WizardObject.LoadFromXml(node));
            }
        }

        public override XElement ToXml()
        {
            var retVal = new XElement("WizardObjects");

            ItterateToXmlChilds(retVal, this);

            return retVal;
        }

        private void ItterateToXmlChilds(XElement xNode, List<WizardObject> objIn)
        {
            foreach (WizardObject obj in objIn)
            {
                xNode.Add(obj.ToXml());
            }
        }

        #region CTreeView convertCTreeView

        ///<summary>Vrne strukturo, ki predstavlja TreeView...
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // The root is tagged with a throwaway WizardObject whose id is -1, so it cannot be
            // mistaken for a real entry.
            var wo = new WizardObject(-1, "DataBaseWizard");

            CTreeNode retVal = new CTreeNode(wo.Name);
            retVal.Tag = wo;

            ItterateChilds(retVal, this);
            return retVal;
        }

        private void ItterateChilds(CTreeNode treeNode, List<WizardObject> objIn)
        {
            foreach (WizardObject wizardObj in objIn)
            {
                string nodeText = $"{wizardObj.Name}";

                var node = new CTreeNode($"{nodeText}");

                // For a linked object the label gains the database id, and the parameter's own
                // tree is fetched again by that id and nested in MediumBlue beneath the node.
                if (wizardObj.DbParameterPointer != null)
                {
                    node.Text += $" [DbRef: {wizardObj.DbParameterPointer.Id}]";
                    var resNode = IntLayer.StructureParameters.GetById(wizardObj.DbParameterPointer.Id)
                                               .ToTreeViewNodes(new TreeViewNodesSettings());

                    resNode.ForeColor = Color.MediumBlue;
                    node.Nodes.Add(resNode);
                }


                if ((wizardObj.DbParameterPointer != null))
                {
                    node.ForeColor = Color.MediumBlue;
                }

                // The node name comes from the entity's TreeViewName and the tag is the object, so
                // tree lookups can return to the entry.
                node.Name = wizardObj.TreeViewName;
                node.Tag = wizardObj;

                treeNode.Nodes.Add(node);
            }
        }

        #endregion

        /// <summary>
        /// Writes nothing when IsSavable reports errors, and returns the error list either way. For
        /// example, a folder "Certs" and FileName "A1" give the path "Certs\A1.xml".
        /// </summary>
        public override SavableErrors SaveList()
        {
            var retVal = IsSavable(true);
            if (retVal.Count == 0)
            {
                XElement xNode = ToXml();
                var filepath = AppConfigInstance.XmlAppConfig.Certificates.XMLCertificatesFolderPath + $"\\{Certificate.FileName}" + ".xml";
                xNode.Save(filepath);
            }

            return retVal;
        }

        /// <summary>
        /// Writes a bare WizardObjects root with no children, which LoadFromXml reads back as an
        /// empty list.
        /// </summary>
        public static void GenerateEmptyCertificateFile(string fileName)
        {
            var xNode = new XElement("WizardObjects");
            xNode.Save(fileName);
        }
    }
}
