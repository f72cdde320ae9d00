using System;
using System.Data;
using InterLayer.Common.Errors;
using InterLayer.Core;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;

namespace InterLayer.AreaGroups
{
    /// <summary>
    /// An area group entity. Its XML adds an "InRegions" element only when regions are assigned.
    /// </summary>
    [Serializable]
    public class AreaGroup : CoreEntity<AreaGroup>, ILastAttributeEnumeration
    {
        public const string XElementRootName = "AreaGroup";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaGroup"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public AreaGroup(int id, string name) : base(id, name)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaGroup"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="parrent">The parrent.</param>
        public AreaGroup(int id, string name, AreaGroup parrent)
            : base(id, name, parrent)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaGroup"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public AreaGroup(XElement xElement)
            : base(xElement)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaGroup"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public AreaGroup(DataRow row)
            : base(row)
        {
            Init();
        }

        /// <summary>
        /// Every constructor calls Init, so setup shared by all of them belongs here.
        /// </summary>
        private void Init()
        {
        }


        #endregion

        #region public general functions

        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            CTreeNode groupNode = new CTreeNode(ToTreeViewName(possitionIndex)) { Name = TreeViewName, Tag = this };
            if (treeNodeSettings.Coloring)
            {
                groupNode.ForeColor = System.Drawing.Color.MediumBlue;

            }

            // The overriding color is applied after Coloring, so it wins over the MediumBlue
            // default.
            if (treeNodeSettings.OverridedColor != null)
            {
                groupNode.ForeColor = treeNodeSettings.OverridedColor.Value;
            }
            return groupNode;
        }

        public XElement ToXml(int listIndex = -1, int groupIndex = -1)
        {

            XElement parentElement = ToXmlBase(XElementRootName, listIndex, groupIndex, false);

            // Empty InRegions writes no element at all, not an empty one.
            if (InRegions.Any())
            {
                parentElement.Add(InRegions.ToRegionXml("InRegions"));
            }

            return parentElement;
        }

        #endregion

        public static AreaGroup FromDataRow(DataRow sqlDataRow)
        {
            return new AreaGroup(sqlDataRow);
        }

        /// <summary>
        /// Gets the new attribute saving identifier.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public int GetNewAttributeSavingId()
        {
            // Area groups do not support attribute saving Ids; any caller through
            // ILastAttributeEnumeration gets NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
