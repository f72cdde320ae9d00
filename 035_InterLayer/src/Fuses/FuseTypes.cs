/*
 * Holds the collection of fuse standards. It is loaded from XML or from the FuseStandards table of
 * a SQLite database, and saved back to a configured XML file. The XML layout is a header node, an
 * optional version block, and then a FuseTypes element with one child per standard. LoadFromXml
 * reads the same layout that ToXml writes. SaveList writes the file only after validation finds no
 * errors. ToTextStructure walks each standard and its fuse list to build a text export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using System.Linq;
using SmartHelpers;
using SqlLiteIxvoTro;
using InterLayer.Overloaders;
using System.Text;
using InterLayer.BaseClasses.Regions;
using System.Drawing;

namespace InterLayer.Fuses
{
	[Serializable]
	public class FuseTypes : CoreEntities<FuseType, FuseTypes>
	{
		#region Constants
		public const string CRoot = "FuseTypes";
		#endregion
		#region Properties

		public VersionInfoAndControl VerInfoAndControl
		{
			get => _verInfoAndControl;
			set => _verInfoAndControl = value;
		}
		/// <summary>
		/// Starts as a new instance, so ToXml writes a version block even when none was loaded.
		/// </summary>
		private VersionInfoAndControl _verInfoAndControl = new VersionInfoAndControl();
		#endregion

		#region Element
		public override void LoadFromXml(XElement element)
		{
			LoadHeaderAndGroupDataFromXml(element);
			// The version block is optional when loading. If it is absent, the existing instance
			// is kept.
			if (!element.Element("VersionInfoAndControl").IsObjNullOrEmpty())
			{
				VerInfoAndControl = new VersionInfoAndControl(element.Element("VersionInfoAndControl"));
			}
			// The FuseTypes element must exist, otherwise calling Elements on the missing element
			// fails. Standards are added in document order.
			foreach (var fuseElement in element.Element(CRoot).Elements("FuseType"))
			{
				Add(FuseType.FromXML(fuseElement));
			}
		}
		#endregion
		#region Xml
		public override XElement ToXml()
		{
			var xBase = CreateBaseXmlNode(ObjectHeaderDataValues, "FuseTypeObjects");
			if (VerInfoAndControl != null)
			{
				xBase.Add(VerInfoAndControl.ToXml());
			}
			var xRoot = new XElement(CRoot);
			foreach (var fuseType in this)
			{
				xRoot.Add(fuseType.ToXml());
			}
			xBase.Add(xRoot);
			return xBase;
		}
		#endregion
		#region TreeViewStr
		public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
		{
			// A placeholder standard with Id -1 serves only as the tag and caption of the root
			// node.
			FuseType temp = new FuseType(-1, "Fuse Types");
			CTreeNode nodeValueTypes = new CTreeNode(temp.Name);
			nodeValueTypes.Tag = temp;
			foreach (var fuseType in this)
			{
				nodeValueTypes.Nodes.Add(fuseType.ToTreeViewNodes(null, true));
			}
			return nodeValueTypes;
		}
		#endregion
		public override SavableErrors SaveList()
		{
			// Nothing is written when any error is returned, so an existing file is left
			// unchanged.
			var errors = IsSavable(true);
			if (errors.Count == 0)
			{
				var xmlElement = ToXml();
				xmlElement.Save(AppConfigInstance.XmlAppConfig.Fuses.XMLBaseFusesFilePath);
			}
			return errors;
		}

		/// <summary>
		/// The match on Name ignores case, so "abc" matches a standard named "ABC". If no name
		/// matches, the result is an empty list.
		/// </summary>
		public List<FuseType> GetFuseTypesByFuseStandard(string fuseStandard)
		{
			var fuseStandardTypes =
				this.Where(x => string.Compare(fuseStandard, x.Name, System.StringComparison.OrdinalIgnoreCase) == 0).
					ToList();
			return fuseStandardTypes;
		}

		/// <summary>
		/// Writes a skeleton with a FuseObjects root and an empty Fuses element, the layout that
		/// Fuses.LoadFromXml expects.
		/// </summary>
		public void GenerateEmptyFuseFile(string fileName)
		{
			var xmlElement = CreateBaseXmlNode(ObjectHeaderDataValues, "FuseObjects");
			var xRoot = new XElement("Fuses");
			xmlElement.Add(xRoot);
			xmlElement.Save(fileName);
		}

		public override void LoadFromSqLite(string path)
		{
			// A password is used only when password managing is set to Integrated.
			var isDataBaseWithPassword = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
								AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

			var sqLiteLogic = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, isDataBaseWithPassword, SqliteDataBaseType.GeneralDataBase);

			var dataTable = sqLiteLogic.GetDataTable("SELECT * FROM FuseStandards");

			foreach (DataRow row in dataTable.Rows)
			{
				var fuseObject = FuseType.FromDataRow(row);
				Add(fuseObject);
			}
		}


		/// <summary>
		/// The header text for a standard is built first. Standards for which IntLayer returns no
		/// fuse list add nothing, and every fuse of the others adds one line that combines that
		/// header with the fuse.
		/// </summary>
		public string ToTextStructure(bool showCaption = true)
		{
			var strBld = new StringBuilder();
			foreach (var fuseType in this)
			{
				var ftts = FuseExporter.ToTextStructure(fuseType);
				var fuses = IntLayer.Fuses(fuseType);
				if (fuses == null)
				{
					continue;
				}
				foreach (var fuse in fuses)
				{
					strBld.AppendLine(FuseExporter.ToTextStructure(fuse, ftts));
				}
			}
			return strBld.ToString();
		}
	}
}
