/*
 * Describes one fuse standard: its name and Id, the file name of its fuse list, the kind of value
 * it measures, and the unit. FuseType instances are read from XML or from a database row, and are
 * written back to XML with the same element names. The Fuses property asks IntLayer for the fuse
 * list on every access instead of keeping one. IsSavable checks that the name and the file name
 * contain only allowed characters. ToTreeViewNodes builds the node shown for the standard in a
 * tree view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using ExceptionHandler;
using InterLayer.Common.Errors;
using InterLayer.BaseClasses.Regions;
using Ion.Tools.IonLogger;
using InterLayer.BaseClasses;
using InterLayer.Core;
using System.Linq;
using Serilog;
using Ion.Sdk.Ddr;
using SmartHelpers;
using System.Drawing;

namespace InterLayer.Fuses
{
	/// <summary>
	/// Fuse Standard Object. Contains reference to single Fuses object, can create from xml or sqlDataRow.
	/// </summary>
	[Serializable]
	public class FuseType : CoreEntity<FuseType>
	{
		#region Constants

		public const string c_element = "FuseType";
		#endregion
		#region Properties

		/// <summary>
		/// Used by Fuses.SaveList to build the file path, as the folder, then this name, then
		/// ".xml".
		/// </summary>
		public string FileName { get; set; } // without .xml extension
		public FuseValueType FuseValueType { get; set; }
		public string Unit { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Nothing is cached here, so each read goes through IntLayer again.
		/// </summary>
		public Fuses Fuses => IntLayer.Fuses(this);
		#endregion
		#region Constructors

		public FuseType(int id, string name) : base(id, name) { }
		
		public FuseType(int id, string name, FuseType parrent) : base(id, name, parrent) { }
		
		protected FuseType(XElement xElement) : base(xElement) { }
		
		private FuseType(DataRow row) : base(row) { }
		
		/// <summary>
		/// For example, Name "A" with Id 3 gives "A: 3".
		/// </summary>
		public override string ToString()
		{
			return Name + ": " + Id.ToString();
		}
		#endregion
		#region To Xml
		/// <summary>
		/// The value type is written as its integer value, and FromXML casts that integer back. The
		/// region list is added only when it has at least one entry.
		/// </summary>
		public XElement ToXml()
		{
			var fuseType = ToXmlBase(c_element);
			fuseType.Add(new XElement("fileName", FileName));
			fuseType.Add(new XElement("ValueType", (int)FuseValueType));
			fuseType.Add(new XElement("ValueUnit", Unit));
			if (InRegions.Any())
			{
				fuseType.Add(InRegions.ToRegionXml("InRegions"));
			}
			return fuseType;
		}

		/// <summary>
		/// All three child elements must be present and non-empty, otherwise an exception is thrown
		/// before any of them is assigned.
		/// </summary>
		public static FuseType FromXML(XElement xElement)
		{
			var fuseType = new FuseType(xElement);

			if (xElement.Element("ValueType").IsObjNullOrEmpty())
			{
				throw new Exception("Fuse ValueType null");
			}

			if (xElement.Element("ValueUnit").IsObjNullOrEmpty())
			{
				throw new Exception("Fuse ValueUnit null");
			}

			if (xElement.Element("fileName").IsObjNullOrEmpty())
			{
				throw new Exception("Fuse fileName null");
			}
			fuseType.FileName = xElement.Element("fileName").Value;

			fuseType.FuseValueType = (FuseValueType)Convert.ToInt32(xElement.Element("ValueType").Value);
			fuseType.Unit = xElement.Element("ValueUnit").Value;

			return fuseType;
		}

		/// <summary>
		/// The ValueUnit column holds a unit Id, which is resolved through IntLayer.Units to the
		/// unit's name. The XML form stores the name directly.
		/// </summary>
		public static FuseType FromDataRow(DataRow sqlDataRow)
		{
			return new FuseType(sqlDataRow)
			{
				FuseValueType = (FuseValueType)Convert.ToInt32(sqlDataRow["ValueType"].ToString()),
				Unit = IntLayer.Units.GetById(Convert.ToInt32(sqlDataRow["ValueUnit"].ToString())).Name,
			};
		}
        #endregion

        #region TreeViewStructure
        /// <summary>
        /// Returns a parent node tagged with this object, and one child showing name and Id whose
        /// tag is null. Coloring applies the same color to both nodes.
        /// </summary>
        public CTreeNode ToTreeViewNodes(List<CTreeNode> NodesToAttach, bool coloring = false, string nodePrependix = null)
		{
			var parentNode = new CTreeNode(ToTreeViewName()) { Name = TreeViewName, Tag = this };
			var topNode = new CTreeNode($"{Name} [Id = {Id}]");
			topNode.Tag = null;
            parentNode.Nodes.Add(topNode);

			if (coloring)
			{
				parentNode.ForeColor = Color.DarkViolet;
				topNode.ForeColor = Color.DarkViolet;
			}
			return parentNode;
		}
		#endregion

		#region Errors

		/// <summary>
		/// Each failing check adds its own error, so a standard with a bad name and a bad file name
		/// yields two entries.
		/// </summary>
		public override SavableErrors IsSavable()
		{
			var savableErrors = new SavableErrors();

			if (!SmartHelpers.RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
			{
				savableErrors.Add(new ClasicSavableError("ParameterBase", "ParameterBase", Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
			}

			if (!SmartHelpers.RegexMatch.TextContainsOnlyAnsiCcharachters(FileName))
			{
				savableErrors.Add(new ClasicSavableError("ParameterBase", "ParameterBase", Id, -1, SavableErrorEnum.WrongValue, "Text (FileName) contains illegal chars!"));
			}
			return savableErrors;
		}
		#endregion
	}
}
