/*
 * Holds the data of a single fuse: its disconnection time, rated current and value. Fuse instances
 * are created empty, or read from an XML element or a database row, and the number they get as Id
 * is supplied by the caller. ToXML writes the same three numeric fields that FromXml reads back,
 * so the two form a round trip.
 */
using InterLayer.Common.Errors;
using InterLayer.BaseClasses.Regions;
using InterLayer.BaseClasses;
using InterLayer.Core;
using SmartHelpers;
using System;
using System.Xml.Linq;
using System.Data;

namespace InterLayer.Fuses
{
	[Serializable()]
	public class Fuse : CoreEntity<Fuse>
	{
		#region Constants
		public const string rootXmlElement = "Fuse";
		#endregion

		#region Constructors
		public Fuse(int id, string name) : base(id, name) { }
		
		public Fuse(int id, string name, Fuse parrent) : base(id, name, parrent) { }
		
		protected Fuse(XElement xElement) : base(xElement) { }
		
		public static Fuse CreateNew()
		{
			// Id -1 and an empty name are the values of a new fuse that has not been stored yet.
			return new Fuse(-1, string.Empty);
		}
		#endregion
		#region Properties
		public FuseValueType FuseType { get; set; }
		public double DisconnectionTime { get; set; }
		public double RatedCurrent { get; set; }
		public double Value { get; set; }
		#endregion
		#region XML
		/// <summary>
		/// Writes only the three numeric properties, each as a child element named after its
		/// property.
		/// </summary>
		public XElement ToXML()
		{
			XElement xRoot = new XElement(rootXmlElement);
			xRoot.Add(new XElement("DisconnectionTime", DisconnectionTime.ToString()));
			xRoot.Add(new XElement("RatedCurrent", RatedCurrent.ToString()));
			xRoot.Add(new XElement("Value", Value.ToString()));
			return xRoot;
		}

		/// <summary>
		/// The three elements are checked and read in a fixed order. The first one that is missing
		/// raises an exception naming it, and no fuse is returned.
		/// </summary>
		public static Fuse FromXml(XElement element, int fuseCnt)
		{
			var fuse = new Fuse(fuseCnt, string.Empty);
			if (element.Element("DisconnectionTime") == null)
			{
				throw new Exception("Missing element Attribute: DisconnectionTime");
			}
			fuse.DisconnectionTime = SmartConverter.ToDouble(element.Element("DisconnectionTime").Value);
			if (element.Element("RatedCurrent") == null)
			{
				throw new Exception("Missing element Attribute: RatedCurrent");
			}
			fuse.RatedCurrent = SmartConverter.ToDouble(element.Element("RatedCurrent").Value);
			if (element.Element("Value") == null)
			{
				throw new Exception("Missing element Attribute: Value");
			}
			fuse.Value = SmartConverter.ToDouble(element.Element("Value").Value);

			return fuse;
		}

		/// <summary>
		/// Each column is read through ToString before conversion, so every column value goes
		/// through the same string path as the XML values.
		/// </summary>
		public static Fuse FromDataRow(DataRow sqlDataRow, int fuseCnt)
		{
			return new Fuse(fuseCnt, string.Empty)
			{
				DisconnectionTime = SmartConverter.ToDouble(sqlDataRow["DisconnectionTime"].ToString()),
				RatedCurrent = SmartConverter.ToDouble(sqlDataRow["RatedCurrent"].ToString()),
				Value = SmartConverter.ToDouble(sqlDataRow["Value"].ToString())
			};
		}

		#endregion
		#region Errors
		/// <summary>
		/// Returns an empty error set, so a single fuse never blocks saving by itself. The check on
		/// Value lives in Fuses.SaveList.
		/// </summary>
		public override SavableErrors IsSavable()
		{
			return new SavableErrors();
		}
		#endregion
	}
}
