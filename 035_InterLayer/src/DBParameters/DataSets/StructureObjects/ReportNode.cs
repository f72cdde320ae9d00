/*
 * Builds and serialises a tree of report nodes, each either a plain named node or one tied to a
 * structure parameter by id, and gives EquipmentType a short text label. Trees use two XML shapes.
 * ToXml writes Id, Name and IsDBElement elements under Nodes wrappers, which LoadFromXml walks
 * back through ItterateFromXMLChilds. ToXML_A writes attributes, with children nested directly
 * under a caller-chosen element name, while LoadNodeTreeFromXml reads a tree whose children sit
 * under a caller-named container. Each loaded child gets Parrent set and is added to its parent's
 * Childs, and ReportNodes fills a flat list from DataType elements.
 */
using InterLayer.AppConfiguration;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.BaseClasses;
using InterLayer.Core;
using InterLayer.Certificates;
using SmartHelpers;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Dynamic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;


namespace InterLayer.DBParameters.DataSets.StructureObjects
{
    public static class EquipmentTypeOverloads
    {
        /// <summary>
        /// Maps each listed EquipmentType to a short label, for example Machine to "Mach."; any
        /// value outside the listed members throws ArgumentOutOfRangeException rather than
        /// returning a default.
        /// </summary>
        public static string ToShortTxt(this EquipmentType typ)
        {
            switch (typ)
            {
                    case EquipmentType.Appliance:
                        return "App.";
                    case EquipmentType.ApplianceMedical:
                        return "Medic.";
                    case EquipmentType.ApplianceWelding:
                        return "Weld.";
                    case EquipmentType.Machine:
                        return "Mach.";
                    case EquipmentType.Switchgear:
                        return "Switch.";
                    case EquipmentType.Evse:
                        return "EVSE";
                    case EquipmentType.None:
                        return "None";
                    default:
                        throw new ArgumentOutOfRangeException(nameof(typ));
            }
        }
    }

    public partial class ReportNode : CoreEntity<ReportNode>,  IGeneralDataSet
    {
        #region Public fields
        /// <summary>
        /// When true the node stands for a structure parameter, and DBParameterReference holds that
        /// parameter's id; the tree label and both XML writers test this flag before using the
        /// reference.
        /// </summary>
        public bool IsDBElement { get; set; }

        public int Level { get; set; }

        public string TypeString { get; set; }

        public string XMLHolder { get; set; }

        public int? BaseNodePointer { get; set; }

        public int? DBParameterReference { get; set; }

        /// <summary>
        /// Set by ItterateNodeTreeFromXml to the same StructureObject on every node of a tree it
        /// loads.
        /// </summary>
        public StructureObject DataBaseObject { get; set; }
        #endregion

        #region Constructors

        public ReportNode(int id, string name) : base(id, name)
        {

        }

        public ReportNode(int id, string name,  ReportNode parrent) : base(id, name, parrent)
        {
        }
        #endregion

        #region Additional functions

        /// <summary>
        /// Certificates attached to this node; when it holds any, its MaskValue appears in the tree
        /// label and as the certificateMask attribute of ToXML_A.
        /// </summary>
        internal Certificates.Certificates CertificateList = new Certificates.Certificates();


        public override string ToString()
        {
            return this.Name;
        }

        #region TreeView Functions

        /// <summary>
        /// Builds one TreeNode for this node alone, without child nodes. Example: Name "Pump",
        /// IsDBElement true, DBParameterReference 12 and no certificates give "Pump [DB: 12 ]";
        /// with certificate mask 5 the label becomes "Pump [DB: 12, certificateMask: 5 ]".
        /// </summary>
        public TreeNode ToTreeViewNodes(TreeNode parrentNode, string namePrependix = null)
        {
            var sb = new StringBuilder();
            sb.Append(this.Name);
            if (IsDBElement || CertificateList.Count > 0)
            {
                sb.Append(" [");
                if (IsDBElement)
                    sb.AppendFormat("{0}: {1}", "DB", DBParameterReference.Value);
                if(CertificateList.Count > 0)
                    sb.AppendFormat(", certificateMask: {0}", CertificateList.MaskValue);
                sb.Append(" ]");
            }

            var newNode = new TreeNode(sb.ToString());
            // Tag carries this ReportNode so code handling the TreeNode can reach it; Name is
            // filled from RandomGen rather than from the label text.
            newNode.Tag = this;
            newNode.Name = RandomGen.RandomString(32);
            return newNode;
        }

        #endregion

        #region Xml Fuctions

        /// <summary>
        /// Parses the whole stream as one XML element, loads it through LoadFromXml and then closes
        /// the stream, so the caller cannot reuse it.
        /// </summary>
        public void LoadFromStream(Stream stream)
        {
            var xEl = XElement.Load(stream);
            if (xEl != null)
            {
                LoadFromXml(xEl);
            }

            stream.Close();
        }

        /// <summary>
        /// Expects the Nodes child that ToXml writes and appends the loaded nodes to this node's
        /// Childs; existing children are not cleared.
        /// </summary>
        public void LoadFromXml(XElement xElIn)
        {   
            ItterateFromXMLChilds(xElIn.Element("Nodes"), this);
        }

        /// <summary>
        /// Reads every Node element recursively. Name and IsDBElement must be present; Id falls
        /// back to -1 when absent; dbElementID is read only when IsDBElement parses as true. A
        /// child's Nodes element is followed only when it has elements, so an empty Nodes ends that
        /// branch.
        /// </summary>
        void ItterateFromXMLChilds(XElement xElIn, ReportNode nodeParent)
        {
            foreach (var xEl in xElIn.Elements("Node"))
            {
                string name = xEl.Element("Name").Value;
                ReportNode newRNode = new ReportNode(xEl.Element("Id") != null ? Convert.ToInt32(xEl.Element("Id").Value) : -1,
                    name, nodeParent);

                bool isDBElement = Convert.ToBoolean(xEl.Element("IsDBElement").Value);
                if (isDBElement)
                {
                    newRNode.DBParameterReference =
                        Convert.ToInt32(xEl.Attribute("dbElementID").Value);
                }
                newRNode.IsDBElement = isDBElement;
                newRNode.Parrent = nodeParent;
                nodeParent.Childs.Add(newRNode);
                var nodes = xEl.Element("Nodes");
                if (nodes != null && nodes.HasElements)
                {
                    ItterateFromXMLChilds(nodes, newRNode);
                }
            }
        }

        /// <summary>
        /// Wraps this node's children in a fixed root named DataBaseObjects; this node's own name
        /// and id are not written, so the output describes only the subtree below it.
        /// </summary>
        public XElement ToXml()
        {
            XElement xElOut = new XElement("Node");
            xElOut.Add(new XAttribute("nodeName", "DataBaseObjects"));
            xElOut.Add(new XElement("Name", "DataBaseObjects"));
            ItterateToXMLChilds( this, ref xElOut);
            return xElOut;  
        }

        /// <summary>
        /// Writes this node and all descendants as nested elements named by carier, or Node when
        /// carier is null or empty. Name is always set, while basePointer, dbElementID (which needs
        /// IsDBElement and a reference) and certificateMask are added only when they have values.
        /// </summary>
        public XElement ToXML_A(string carier = null)
        {
            XElement xElOut = new XElement(string.IsNullOrEmpty(carier)? "Node" : carier);
            xElOut.SetAttributeValue("Name", Name);
            if (this.BaseNodePointer != null)
            {
                xElOut.SetAttributeValue("basePointer", this.BaseNodePointer.Value);
            }

            if (this.IsDBElement)
            {
                if (this.DBParameterReference != null)
                {
                    xElOut.SetAttributeValue("dbElementID",  this.DBParameterReference.Value);
                }
            }

            if (this.CertificateList.Count > 0)
            {
                xElOut.SetAttributeValue("certificateMask", this.CertificateList.MaskValue);
            }
            ItterateToXMLChilds_A(this, ref xElOut, carier);
            return xElOut;
        }

        #endregion

        /// <summary>
        /// Writes the children of nodeParent as the Nodes element that ItterateFromXMLChilds reads.
        /// </summary>
        static void ItterateToXMLChilds(ReportNode nodeParent, ref XElement xElOut)
        {
            // A Nodes element is added even when there are no children, giving leaves an empty
            // Nodes that the reader skips.
            var xNodes = new XElement("Nodes");
            foreach (var child in nodeParent.Childs ?? new System.Collections.Generic.List<ReportNode>())
            {
                var xEl = new XElement("Node");
                if (child.IsDBElement && child.DBParameterReference != null)
                {
                    xEl.Add(new XAttribute("dbElementID", child.DBParameterReference.Value));
                }
                xEl.Add(new XElement("Id", child.Id));
                xEl.Add(new XElement("Name", child.Name));
                xEl.Add(new XElement("IsDBElement", child.IsDBElement));
                ItterateToXMLChilds(child, ref xEl);
                xNodes.Add(xEl);
            }
            xElOut.Add(xNodes);
        }

        /// <summary>
        /// Adds the ToXML_A element of every child of nodeParent, under the same carier name.
        /// </summary>
        static void ItterateToXMLChilds_A(ReportNode nodeParent, ref XElement xElOut, string carier)
        {
            foreach (var child in nodeParent.Childs ?? new System.Collections.Generic.List<ReportNode>())
            {
                xElOut.Add(child.ToXML_A(carier));
            }
        }

        #endregion 

        /// <summary>
        /// Builds a new tree rooted at the node that xElParameter describes and returns that root;
        /// carierParent names the element holding a node's children, and carierChilds names each
        /// child element inside it.
        /// </summary>
        public static ReportNode LoadNodeTreeFromXml(XElement xElParameter, StructureObject dbObject, string carierParent, string carierChilds)
        {
            ReportNode rInstance = null;
            ItterateNodeTreeFromXml(ref rInstance, xElParameter, dbObject, carierParent, carierChilds);
            return rInstance;
        }

        private static void ItterateNodeTreeFromXml(ref ReportNode parrentNode, XElement xElParameter, StructureObject dbObject, string carierParent, string carierChilds)
        {

            #region Node loading

            #region New node

            // A node with dbElementID takes its id and name from the structure parameter found
            // through IntLayer.StructureParameters, not from the XML; other nodes get id -1 and
            // need a Name attribute.
            if (xElParameter.Attribute("dbElementID") != null )
            {
                var p = IntLayer.StructureParameters.GetById(
                        Convert.ToInt32(xElParameter.Attribute("dbElementID").Value));
                parrentNode = new ReportNode(p.Id, p.Name);
                parrentNode.IsDBElement = true;
                parrentNode.DBParameterReference = p.Id;
            }
            else
            {
                parrentNode = new ReportNode(-1, xElParameter.Attribute("Name").Value);
                parrentNode.IsDBElement = false;
            }
            #endregion  


            parrentNode.DataBaseObject = dbObject;
            #endregion

            #region Node childs loading
            if (xElParameter.Element(carierParent) != null)
            {
                ReportNode newRNode = null;
                // Each child is built into the same variable and attached to this node before the
                // variable is reused on the next pass.
                foreach (XElement xEl in xElParameter.Element(carierParent).Elements(carierChilds))
                {
                    ItterateNodeTreeFromXml(ref newRNode, xEl, dbObject, carierParent, carierChilds);
                    newRNode.Parrent = parrentNode;
                    parrentNode.Childs.Add(newRNode);
                }
            }

            #endregion
        }
    }

    partial class ReportNodes : CoreEntities<ReportNode, ReportNodes>
    {

        /// <summary>
        /// Builds one parentless node per DataType element, using the dataTypeID attribute as id
        /// and the Name element as name, caption and description; no nesting is read, so the list
        /// stays flat.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            foreach (var el in element.Elements("DataType"))
            {
                var id = Convert.ToInt32(el.Attribute("dataTypeID").Value);
                string name = el.Element("Name").Value;
                var grp = new ReportNode(id, name);
                grp.Caption = el.Element("Name").Value;
                grp.Description = el.Element("Name").Value;
                grp.Parrent = null;

                this.Add(grp);
            }
        }
    }
}
