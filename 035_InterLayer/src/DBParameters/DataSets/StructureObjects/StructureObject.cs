/*
 * Models a structure entity with its parent links (each limited to a set of regions), an ordered
 * parameter list whose entries may belong to a group identified by a GUID, comments, attachments,
 * area groups, an optional icon and an equipment type. Instances are built from XML by FromXml or
 * from SQLite rows by FromSqLite, written back by ToXml, and shown as a tree by ToTreeViewNodes.
 * Every constructor calls InitLists, so the loaders can fill the collections right after
 * construction. Parameters, comments and attachments are resolved by id through
 * IntLayer.StructureParameters. The group GUIDs and in-group positions that ToXml writes are the
 * ones FromXml reads to rebuild group order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using SmartHelpers;

namespace InterLayer.DBParameters.DataSets.StructureObjects
{
    [Serializable]
    public class StructureObject : CoreEntity<StructureObject>
    {

        /// <summary>
        /// Source label that IsSavable puts on each error it reports.
        /// </summary>
        private const string TAG = "DataBaseBaseObject";
        /// <summary>
        /// In FromXml and ToXml this is kept or written only when a parameter with the same Id is
        /// in Parameters. In the tree it marks which parameter is drawn uncoloured in the global
        /// colour.
        /// </summary>
        public StructureParameter ObjectNamingParameter { get; set; }
        public IconData Icon { get; set; }
        /// <summary>
        /// Holds one ParentNode per parent Id, and AddParentAndRegion keeps it that way. Each node
        /// pairs this object with a parent and lists the regions where that link applies.
        /// </summary>
        public ParentNodes Parents { get; set; }
        public EquipmentType EquipmentType { get; set; }

        public DataBaseBaseObjectParameters Parameters { get; set; }
        public List<StructureParameter> Comments { get; set; }
        public List<StructureParameter> Attachments { get; set; }
        /// <summary>
        /// Created once and exposed without a setter, so the loaders AddRange into it rather than
        /// replacing it.
        /// </summary>
        private readonly AreaGroupsOnCient _areaGroups = new AreaGroupsOnCient();
        public AreaGroupsOnCient AreaGroups
        {
            get { return _areaGroups;}
        }

        public override string ToString()
        {
            return this.Name;
        }
        /// <summary>
        /// Converts the database region to its SimpleRegion through the repository, then uses the
        /// SimpleRegion overload.
        /// </summary>
        public void AddParentAndRegion(StructureObject dbobject, DataBaseRegion region)
        {
            var rgn = SimpleRegionRepository.GetSimpleRegion(region);
            AddParentAndRegion(dbobject, rgn);
        }
        /// <summary>
        /// A null parent is ignored. Otherwise the existing node for that parent Id is reused or a
        /// new one is created, and the region is added only if no region with its Id is already
        /// listed. For example, calling this for parent 7 with region A and then with region B
        /// gives one ParentNode with InRegions [A, B], and repeating a call changes nothing. The
        /// region's Id is read, so it must be non-null whenever the parent is.
        /// </summary>
        public void AddParentAndRegion(StructureObject dbobject, SimpleRegion region)
        {
            if (dbobject != null)
            {
                ParentNode pr = Parents.SingleOrDefault(x => x.BaseObject.Id == dbobject.Id);
                if (pr == null)
                {
                    pr = new ParentNode(this, dbobject);
                    Parents.Add(pr);
                }
                if (!pr.InRegions.Exists(x => x.Id == region.Id))
                {
                    pr.InRegions.Add(region);
                }
            }
        }

        public StructureObject(int id, string name) : base(id, name)
        {
            InitLists();
        }

        public StructureObject(int id, string name, StructureObject parrent) : base(id, name, parrent)
        {
            InitLists();
        }

        public StructureObject(XElement xElement) : base(xElement)
        {
            InitLists();
        }

        /// <summary>
        /// Replaces all four collections with empty ones. Because each constructor calls this, the
        /// loaders and the tree builder can use the collections without null checks.
        /// </summary>
        private void InitLists()
        {
            this.Parents = new ParentNodes();
            this.Parameters = new DataBaseBaseObjectParameters(this);
            this.Comments = new List<StructureParameter>();
            this.Attachments = new List<StructureParameter>();         
        }
      
        public void RemoveParentById(StructureObject Dbobject)
        {
            RemoveParentById(Dbobject.Id);
        }
        /// <summary>
        /// Looks up the parent by Id with SingleOrDefault, which relies on there being at most one
        /// node per Id.
        /// </summary>
        public void RemoveParentById(int Id)
        {
            ParentNode pn = Parents.SingleOrDefault(x => x.BaseObject.Id == Id);
            Parents.Remove(pn);
        }
        /// <summary>
        /// Builds a root node tagged with this object, then adds five section nodes in a fixed
        /// order: Parents, Parameters, Comments, Attachment and AreaGroups.
        /// </summary>
        public CTreeNode ToTreeViewNodes(List<CTreeNode> NodesToAttach, GenericNamedGroups<DataBaseObjectParameterWithBaseObject> parameterGroups, bool coloring = false, string nodePrependix = null)
        {
            var name = ToTreeViewName();
            // Inserts the equipment type right after the name inside the display text. For a name
            // "Pump", the text becomes "Pump (EqTyp: …)" with the type's short text. Replace
            // affects every occurrence of Name in the tree view name.
            if (EquipmentType != EquipmentType.None)
            {
                name = name.Replace(Name, Name + " (EqTyp: " + EquipmentType.ToShortTxt() + ")");
            }
            CTreeNode rootNode = new CTreeNode(name) { 
                Name = this.TreeViewName,
                Tag = this 
            };

            // Section keys combine a short code with the object Id. Id 42 gives "BaseObject.P.42"
            // here and "BaseObject.Par.42" for parameters, so the sections of one object never
            // share a key.
            var parentsNode = new CTreeNode("Parents")
            {
                Name = $"BaseObject.P.{Id}",
                Tag = $"BaseObject.P.{Id}"
            };
            rootNode.Nodes.Add(parentsNode);


            foreach (var parent in Parents)
            {
                // Each parent subtree gets this object's tree view name plus ".Parents." as its
                // prefix.
                parentsNode.Nodes.Add(parent.ToTreeViewNodes(null, TreeViewName + ".Parents."));
            }

         
            var parametersNode = new CTreeNode("Parameters")
            {
                Name = $"BaseObject.Par.{Id}",
                Tag = $"BaseObject.Par.{Id}"
            };
            rootNode.Nodes.Add(parametersNode);
            // Grouping and the naming-parameter highlight are handled by
            // CreateGroupParameterTreeView.
            CreateGroupParameterTreeView(parametersNode, Id, Parameters, parameterGroups, "Parameters");


            var commentsNode = new CTreeNode("Comments")
            {
                Name = $"BaseObject.C.{Id}",
                Tag = $"BaseObject.C.{Id}"
            };
            rootNode.Nodes.Add(commentsNode);
            foreach (var comment in Comments)
            {
                commentsNode.Nodes.Add(comment.ToTreeViewNodes(new TreeViewNodesSettings(), null));
            }


            var attachmentsNode = new CTreeNode("Attachment")
            {
                Name = $"BaseObject.A.{Id}",
                Tag = $"BaseObject.A.{Id}"
            };
            rootNode.Nodes.Add(attachmentsNode);
            foreach (var attachmentsNodes in Attachments)
            {
                attachmentsNode.Nodes.Add(attachmentsNodes.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = false, NodePrependix = "Attachments." }, null));
            }


            var AreaGroupsNode = new CTreeNode("AreaGroups")
            {
                Name = $"BaseObject.AGr.{Id}",
                Tag = $"BaseObject.AGr.{Id}"
            };
            rootNode.Nodes.Add(AreaGroupsNode);
            foreach (var areaGroup in this.AreaGroups)
            {
                AreaGroupsNode.Nodes.Add(areaGroup.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = false, NodePrependix = "AreaGroups." }, null));
            }

            return rootNode;
        }
        /// <summary>
        /// Splits paramsIn into grouped entries (non-empty group GUID) and loose ones. For each
        /// named group whose GUID occurs among the grouped entries, taken in GroupName order, it
        /// adds a slate-grey node for every entry of that group owned by baseObjectId. The child
        /// nodes come from that entry's own BaseObjectParameterList, not from paramsIn. Loose
        /// parameters are added afterwards, directly under parentNode, so they appear below all
        /// group nodes.
        /// </summary>
        private void CreateGroupParameterTreeView(CTreeNode parentNode, int baseObjectId, DataBaseBaseObjectParameters paramsIn, GenericNamedGroups<DataBaseObjectParameterWithBaseObject> parameterNamedGroups, string preString)
        {

            var groupGroups = paramsIn.Where(x => !String.IsNullOrEmpty(x.ParameterBaseObjectsGroupGuId)).GroupBy(y => y.ParameterBaseObjectsGroupGuId).ToList();
            var loosParameters = new List<DataBaseBaseObjectParameter>();
            loosParameters.AddRange(paramsIn.Where(x => String.IsNullOrEmpty(x.ParameterBaseObjectsGroupGuId)));

            foreach (var group in parameterNamedGroups.Where(x => groupGroups.Any(y => y.Key == x.GroupGuId)).OrderBy(y => y.GroupName).ToList())
            {
                foreach (var objectPmGroup in group.Where(x => x.BaseObject.Id == baseObjectId))
                {

                    // Name encodes preString, this object's Id, the group name and the GUID, for
                    // example "GeneralGroup.Parameters.42.Main.{guid}". The same string is first
                    // used as Text and then overwritten just below.
                    var newGroup = new CTreeNode(string.Format("GeneralGroup.{0}.{1}.{2}.{3}", preString, Id, group.GroupName, group.GroupGuId))
                    {
                        Name = string.Format("GeneralGroup.{0}.{1}.{2}.{3}", preString, Id, group.GroupName, group.GroupGuId),
                        ForeColor = Color.SlateGray,
                        Tag = group
                    };

                    // When a language is locked and its Id is above -1, the group caption is shown
                    // in brackets after the name.
                    if (IntLayer.LockedLanguage != null && IntLayer.LockedLanguage.Id > -1)
                    {
                        newGroup.Text = group.GroupName + String.Format(" [{0}]", group.GroupCaption);
                    }
                    else
                    {
                        newGroup.Text = group.GroupName;
                    }

                    foreach (var parameter in objectPmGroup.BaseObjectParameterList)
                    {
                        // The naming parameter is drawn with colouring off and the global colour.
                        // Every other parameter keeps the default colouring.
                        if (ObjectNamingParameter != null && ObjectNamingParameter.Id == parameter.Parameter.Id)
                        {
                            var NamedParameterNode = parameter.Parameter.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = false, NodePrependix = null });
                            NamedParameterNode.ForeColor = TreeViewColorsDefinition.ColGlobal;
                            newGroup.Nodes.Add(NamedParameterNode);
                        }
                        else
                        {
                            newGroup.Nodes.Add(parameter.Parameter.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = true, NodePrependix = null }));
                        }
                    }
                    parentNode.Nodes.Add(newGroup);
                }
            }
            foreach (var parameter in loosParameters)
            {
                if (ObjectNamingParameter != null && ObjectNamingParameter.Id == parameter.Parameter.Id)
                {
                    var NamedParameterNode = parameter.Parameter.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = false, NodePrependix = null });
                    NamedParameterNode.ForeColor = TreeViewColorsDefinition.ColGlobal;
                    parentNode.Nodes.Add(NamedParameterNode);
                }
                else
                {
                    parentNode.Nodes.Add(parameter.Parameter.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = true, NodePrependix = null }));
                }
            }
        }

        /// <summary>
        /// Steps run in this order: icon, equipment type, parameters, comments, attachments, naming
        /// parameter, area groups. The naming-parameter check needs Parameters to be filled first.
        /// The Parameters, Comments and Attachments child elements are dereferenced directly, so
        /// they must be present.
        /// </summary>
        public static StructureObject FromXml(XElement xElement)
        {
            StructureObject o = new StructureObject(xElement);
            if (xElement.Element("IconFile").IsObjNullOrEmpty() == false)
            {
                // Only the file name from the XML is kept and resolved against the configured XML
                // icons folder. If that file does not exist, Icon stays null.
                var iconFile = new FileInfo(Path.Combine(AppConfigInstance.XmlAppConfig.Icons.XmlBaseIconsFolder, Path.GetFileName(xElement.Element("IconFile").Value)));
                if (iconFile.Exists)
                {
                    o.Icon = new IconData { IconFile = iconFile };
                }
            }
            if (xElement.Element("EquipmentType").IsObjNullOrEmpty() == false)
            {
                // Convert.ToInt32 throws on non-numeric text. The cast to EquipmentType does no
                // range check.
                int eqTypeInt = Convert.ToInt32(xElement.Element("EquipmentType").Value);
                o.EquipmentType = (EquipmentType)eqTypeInt;
            }

            // Each tuple holds the group GUID (null when loose), the position index (-1 when
            // absent) and the resolved parameter.
            var rawParametersWithPath = new List<Tuple<string, int, StructureParameter>>(); // GroupGuId and index path in xml

            foreach (var xParameter in xElement.Element("Parameters").Elements("Parameter"))
            {
                // Parameter elements without dbElementID, or whose id does not resolve, are
                // skipped.
                if (xParameter.Attribute("dbElementID") != null)
                {
                    var parameter = IntLayer.StructureParameters.GetById(Convert.ToInt32(xParameter.Attribute("dbElementID").Value));
                    if (parameter != null)
                    {
                        if (xParameter.Element("GroupGuId") != null)
                        {
                            var pIndex = -1;
                            var dboGroupGuId = xParameter.Element("GroupGuId").Value;
                            // For grouped parameters the position comes from the pIndex attribute
                            // on GroupGuId. For loose ones it comes from the pIndex attribute on
                            // Parameter itself.
                            if (!xParameter.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                            {
                                pIndex = Convert.ToInt32(xParameter.Element("GroupGuId").Attribute("pIndex").Value);
                            }
                            rawParametersWithPath.Add(new Tuple<string, int, StructureParameter>(dboGroupGuId, pIndex, parameter));
                        }
                        else
                        {
                            var pIndex = -1;
                            if (!xParameter.Attribute("pIndex").IsObjNullOrEmpty())
                            {
                                pIndex = Convert.ToInt32(xParameter.Attribute("pIndex").Value);
                            }
                            rawParametersWithPath.Add(new Tuple<string, int, StructureParameter>(null, pIndex, parameter));
                        }
                    }
                }
            }

            // Grouped parameters are added first, sorted by pIndex, and then loose ones, also by
            // pIndex. OrderBy is stable, so equal indexes keep document order. Grouped entries
            // with pIndex 2 and 0 plus a loose one with -1 load as grouped 0, grouped 2, then the
            // loose one.
            foreach (var param in rawParametersWithPath
                .Where(x => !String.IsNullOrEmpty(x.Item1))
                .OrderBy(x => x.Item2))
            {
                o.Parameters.Add(param.Item3, param.Item1);
            }

            foreach (var param in rawParametersWithPath
                    .Where(x => String.IsNullOrEmpty(x.Item1))
                    .OrderBy(x => x.Item2))
            {
                o.Parameters.Add(param.Item3);
            }

            foreach (var xComment in xElement.Element("Comments").Elements("Comment"))
            {
                if (xComment.Attribute("dbElementID") != null)
                {
                    var parameter = IntLayer.StructureParameters.GetById(Convert.ToInt32(xComment.Attribute("dbElementID").Value));
                    if (parameter != null)
                    {
                        o.Comments.Add(parameter);
                    }
                }
            }

            foreach (var xAttachment in xElement.Element("Attachments").Elements("Attachment"))
            {
                if (xAttachment.Attribute("dbElementID") != null)
                {
                    var parameter = IntLayer.StructureParameters.GetById(Convert.ToInt32(xAttachment.Attribute("dbElementID").Value));
                    o.Attachments.Add(parameter);
                }
            }

            // Kept only if the id matches a parameter loaded above, which is why this runs after
            // the parameters loop.
            if (xElement.Element("ObjectNamingParameter").IsObjNullOrEmpty() == false)
            {
                int paramId = Convert.ToInt32(xElement.Element("ObjectNamingParameter").Value);
                if (o.Parameters.Any(x => x.Parameter.Id == paramId))
                {
                    o.ObjectNamingParameter = IntLayer.StructureParameters.GetById(paramId);
                }
            }
         

            // Area groups are read from the same element, through AreaGroupsOnCient.FromXml.
            o.AreaGroups.AddRange(AreaGroupsOnCient.FromXml(xElement));

            return o;
        }

        /// <summary>
        /// row supplies Id and Name, plus whichever optional columns exist. Each row in parameters
        /// supplies ConnectionType, DataBaseParameterId, IsNamingParameter and parameterGroupGuId.
        /// Only Parameter and Comment connection types are loaded. Attachments and area groups are
        /// not filled by this path.
        /// </summary>
        public static StructureObject FromSqLite(DataRow row, IEnumerable<DataRow> parameters)
        {
            StructureObject o = new StructureObject(Convert.ToInt32(row["Id"].ToString()), row["Name"].ToString());
            if (row.Table.Columns.Contains("Caption")) { o.Caption = row["Caption"].ToString(); }
            if (row.Table.Columns.Contains("Description")) { o.Description = row["Description"].ToString(); }
            if (row.Table.Columns.Contains("ObsoleteFromVersion")) { o.SetObsolete(row["ObsoleteFromVersion"].ToString()); }
            if (row.Table.Columns.Contains("EquipmentType")) { o.EquipmentType = (EquipmentType)Convert.ToInt32(row["EquipmentType"].ToString()); }
            if (row.Table.Columns.Contains("IconFile"))
            {
                // The icon is resolved against the database config's icons folder, and only if the
                // file exists.
                var iconFile = new FileInfo(Path.Combine(AppConfigInstance.DataBaseAppConfig.Icons.XmlBaseIconsFolder, Path.GetFileName(row["IconFile"].ToString())));
                if (iconFile.Exists)
                {
                    o.Icon = new IconData { IconFile = iconFile };
                }
            }
            foreach (var parameter in parameters)
            {
                EntityType typ = (EntityType)Convert.ToInt32(parameter["ConnectionType"].ToString());
                int id = Convert.ToInt32(parameter["DataBaseParameterId"].ToString());
                parameter["InRegionMask"].ToString();
                bool isNamingParam = false;
                // A null or empty flag, which includes DBNull since its ToString is empty, counts
                // as false. Convert.ToBoolean accepts "True" or "False" in any case and throws on
                // other text such as "1".
                if (parameter["IsNamingParameter"] != null && !String.IsNullOrEmpty(parameter["IsNamingParameter"].ToString()))
                {
                    isNamingParam = Convert.ToBoolean(parameter["IsNamingParameter"].ToString());
                }
                // Any other connection type is ignored.
                switch (typ)
                {
                    case EntityType.Parameter:
                        var param = IntLayer.StructureParameters.GetById(id);
                        if (param != null)
                        {
                            // If several rows are flagged as the naming parameter, the last one
                            // read wins.
                            if (isNamingParam)
                            {
                                o.ObjectNamingParameter = param;
                            }

                            if (!String.IsNullOrEmpty(parameter["parameterGroupGuId"].ToString()))
                            {
                                o.Parameters.Add(param, parameter["parameterGroupGuId"].ToString());
                            }
                            else
                            {
                                o.Parameters.Add(param);
                            }
                        }
                        break;
                    case EntityType.Comment:
                        var comment = IntLayer.StructureParameters.GetById(id);
                        if (comment != null)
                        {
                            o.Comments.Add(comment);
                        }
                        break;
                }
            }
            return o;
        }

        /// <summary>
        /// Writes the shared entity part via ToXmlCommon, then the fields that FromXml reads back.
        /// Group membership and positions are taken from groups.
        /// </summary>
        public XElement ToXml(string baseName, GenericNamedGroups<DataBaseObjectParameterWithBaseObject> groups, int possitionIndex)
        {
            var xEl = ToXmlCommon(baseName, possitionIndex);

            // Uses the same membership rule as FromXml, so a naming parameter that is not in
            // Parameters is dropped on a round trip.
            if (ObjectNamingParameter != null && Parameters.Any(x => x.Parameter.Id == ObjectNamingParameter.Id))
            {
                xEl.Add(new XElement("ObjectNamingParameter", ObjectNamingParameter.Id));
            }
            if (Icon != null && Icon.IconFile != null)
            {
                xEl.Add(new XElement("IconFile", Path.GetFileName(Icon.IconFile.FullName)));
            }
            // Always written as its integer value, including None.
            xEl.Add(new XElement("EquipmentType", ((int)EquipmentType).ToString()));

            var parentsEl = new XElement("Parents");
            foreach (var parent in Parents)
            {
                var parentEl = new XElement("Parent", new XAttribute("Id", parent.BaseObject.Id));
                parentEl.Add(new XElement("ObjectName", parent.BaseObject.Name));
                // The InRegions element is written only when the parent link has at least one
                // region.
                if (parent.InRegions.Count > 0)
                {
                    parentEl.Add(parent.InRegions.ToRegionXml("InRegions"));
                }
                parentsEl.Add(parentEl);
            }
            xEl.Add(parentsEl);

            var paramsEl = new XElement("Parameters");

            // Parameters are written in Id order. The position in this object's list and the
            // position inside its group are both passed along. A parameter in group G at in-group
            // index 1 gets GUID G and pIndex 1. An ungrouped one gets null and -1. SingleOrDefault
            // expects at most one group to contain the parameter for this object.
            foreach (var reportNode in Parameters.OrderBy(x => x.Parameter.Id))
            {
                var group = groups.SingleOrDefault(x => x.Any(y => y.BaseObject.Id == Id && y.ParameterList.Any(z => z.Id == reportNode.Parameter.Id)));
                string groupGuId = null;
                var pIndex = -1;
                if (group != null)
                {
                    // IndexOf gives -1 if that group entry's list does not contain this parameter
                    // entry.
                    pIndex = group.Single(x => x.BaseObject.Id == Id).BaseObjectParameterList.IndexOf(reportNode);
                    groupGuId = group.GroupGuId;
                }
                var objectAttributes = reportNode.Parameter.ToDataBaseObjectAttributes(Parameters.IndexOf(reportNode), groupGuId, pIndex);
                paramsEl.Add(new XElement("Parameter", objectAttributes));
            }
            xEl.Add(paramsEl);

            var commentsEl = new XElement("Comments");
            foreach (var comment in Comments)
            {
                var commentEl = new XElement("Comment", new XAttribute("dbElementID", comment.Id));
                commentEl.Add(new XElement("Name", comment.Name));
                commentsEl.Add(commentEl);
            }
            xEl.Add(commentsEl);

            var attachmentsEl = new XElement("Attachments");
            foreach (var attachment in Attachments)
            {
                var attachmentEl = new XElement("Attachment", new XAttribute("dbElementID", attachment.Id));
                attachmentEl.Add(new XElement("Name", attachment.Name));
                attachmentsEl.Add(attachmentEl);
            }
            xEl.Add(attachmentsEl);

            // Area groups are written under "AreaGroups", with one "AreaGroup" element per group.
            xEl.Add(this.AreaGroups.ToXml("AreaGroups", "AreaGroup"));
            return xEl;
        }

        /// <summary>
        /// Only the Name is checked: if it contains characters outside the ANSI set, one WrongValue
        /// error is reported with this object's Id. An empty result means the object can be saved.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            var savableErrors = new SavableErrors();
            if (!RegexMatch.TextContainsOnlyAnsiCcharachters(this.Name))
            {
                savableErrors.Add(new ClasicSavableError(TAG, "DataBaseObjects", this.Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
            }
            return savableErrors;
        }
    }
}
