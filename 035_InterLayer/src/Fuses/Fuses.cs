/*
 * Holds the list of fuses that belong to one fuse standard. The list is loaded from XML or from
 * SQLite rows filtered by the standard's Id. It is saved as an XML file named after the standard's
 * FileName, with the fuses sorted. Fuse Ids are positions assigned while loading, starting at 0.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Errors;
using InterLayer.BaseClasses.Regions;
using InterLayer.BaseClasses;
using InterLayer.Core;
using SqlLiteIxvoTro;
using System.Drawing;

namespace InterLayer.Fuses
{
	[Serializable()]
	public class Fuses : CoreEntities<Fuse, Fuses>
	{
		#region Constants
		public const string rootXmlElement = "Fuses";
		public const string c_rootFuseHolderList = "FuseObjects";
		#endregion
		#region Properties
		public FuseType FuseType { get; private set; }
		public string FamilyName { get; set; }
		#endregion
		#region Constructors
		/// <summary>
		/// Always throws, so only the constructor that takes a FuseType gives a usable list.
		/// </summary>
		public Fuses()
		{
			throw new Exception("Only for /Generics empty constructor!/");
		}

		public Fuses(FuseType fuseType)
		{
			FuseType = fuseType;
		}
		#endregion
		#region XML
		public override void LoadFromXml(XElement element)
		{
			// Clearing first lets Count before each Add serve as the new fuse's Id, so the Ids run
			// 0, 1, 2 in document order.
			Clear();
			LoadHeaderAndGroupDataFromXml(element);
			foreach (XElement fuseXml in element.Element(rootXmlElement).Elements("Fuse"))
			{
				Add(Fuse.FromXml(fuseXml, Count));
			}
		}

		public override void LoadFromSqLite(string path)
		{
			var isDataBaseWithPassword = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
								AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
			
			var sqLiteLogic = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, isDataBaseWithPassword, SqliteDataBaseType.GeneralDataBase);

			// Only rows whose FuseStandardId equals this list's FuseType.Id are loaded, so
			// FuseType must be set.
			var dataTable = sqLiteLogic.GetDataTable($"SELECT * FROM {rootXmlElement} WHERE FuseStandardId={FuseType.Id}");

			int cnt = 0;
			foreach (DataRow row in dataTable.Rows)
			{
				var fuseObject = Fuse.FromDataRow(row, cnt++);
				Add(fuseObject);
			}
		}

		public override XElement ToXml()
		{
			var xBase = CreateBaseXmlNode(ObjectHeaderDataValues, c_rootFuseHolderList);

			var xRoot = new XElement(rootXmlElement);
			xBase.Add(xRoot);

			// Sorted by DisconnectionTime, with ties broken by RatedCurrent. For example, (0.4,
			// 16), (0.2, 20) and (0.2, 10) are written as (0.2, 10), then (0.2, 20), then (0.4,
			// 16).
			foreach (var fuse in this.OrderBy(x => x.DisconnectionTime).ThenBy(x => x.RatedCurrent))
			{
				xRoot.Add(fuse.ToXML());
			}
			return xBase;
		}
		#endregion
		#region TreeViewStr
		public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Errors
		public override SavableErrors SaveList()
		{
			var errors = new SavableErrors();
			foreach (var fuse in this)
			{
				// A Value of zero or below blocks saving, and each such fuse adds its own error.
				if (fuse.Value <= 0)
				{
					errors.Add(new SavableError("Fuse", SavableErrorEnum.WrongValue));
				}
			}
			if (errors.Count == 0)
			{
				var xmlElement = ToXml();
				// For example, folder "F" and FileName "S1" give "F\S1.xml".
				var saveFile = $"{AppConfigInstance.XmlAppConfig.Fuses.XMLFusesFolderPath}\\{FuseType.FileName}.xml";
				xmlElement.Save(saveFile);
			}
			return errors;
		}
		#endregion
	}
}
