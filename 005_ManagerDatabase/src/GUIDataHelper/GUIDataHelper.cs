/*
 * Builds and edits the XML elements that back tree-view nodes in a database document, and reads
 * measurement results, limits and parameters back out of them. TreeViewDataHelper and
 * TreeViewDataMask write structure objects, measurements and inspections as elements keyed by an
 * Id attribute. For structure objects they look up the object definition in the shared InterLayer
 * registry, and add a naming parameter holding the node's name when that definition has one.
 * Parameter edits replace a child with the same Id or append a new one. XDataSource holds a
 * document and its Header, Data, Instruments and user sections: assigning XDoc splits a loaded
 * document into them, while reading an unset XDoc builds one from them and stamps a CRC on the
 * root.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters;
using InterLayer.DBParameters.DataSets.StructureObjects;
using static InterLayer.InterLayer;
using Ion.Cloud.Service.Models;
using Manager.Database.Interfaces;
using Manager.Util;
using static Manager.Util.MStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
	public static class TreeViewDataHelper
	{
		/// <summary>
		/// Acts only on TreeViewData nodes that have no element yet, so a repeated call for the
		/// same node adds nothing more to dataSource; other object types are ignored.
		/// </summary>
		internal static void AddXMLElementFromTreeViewObjectToDatasource(object obj, string name, XElement dataSource)
		{
			if (obj is TreeViewData && (obj as TreeViewData).Element == null)
			{
				StructureObject streObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById((obj as TreeViewData).ObjectID);
				XElement par = new XElement(MStructure.StructureObject.StringValue);
				par.SetAttributeValue(MStructure.Id.StringValue, (obj as TreeViewData).Id);
				par.SetElementValue(MStructure.ParentID.StringValue, (obj as TreeViewData).ParentID);
				par.SetElementValue(MStructure.ObjectID.StringValue, (obj as TreeViewData).ObjectID);
				par.SetElementValue(MStructure.Parameters.StringValue, "");

                    // Only definitions with a naming parameter get the name stored as a Parameter;
                    // otherwise the Parameters group stays empty.
                    if(streObj.ObjectNamingParameter != null)
					{
						var namingId = streObj.ObjectNamingParameter.Id;
						XElement ppar = new XElement(MStructure.Parameter.StringValue);
						ppar.SetAttributeValue(MStructure.Id.StringValue, namingId);
						ppar.SetElementValue(MStructure.Value.StringValue, name);
						par.Element(MStructure.Parameters.StringValue).Add(ppar);
					}

				(obj as TreeViewData).Element = par;
				dataSource.Add((obj as TreeViewData).Element);
			}
		}

		/// <summary>
		/// Writes data.Name into the Parameter whose Id attribute equals parameterId, creating the
		/// Parameters group or the Parameter when missing; for parameterId 7 with no match, a new
		/// Parameter with Id 7 is appended and its Value set. Does nothing when Element is null.
		/// Every existing Parameter child must carry an Id attribute, since the match reads it
		/// without a check.
		/// </summary>
		public static void SetNamingParameterValue(TreeViewData data, int parameterId)
		{
			if (data.Element != null)
			{
				if (data.Element.Element(MStructure.Parameters.StringValue) == null)
				{
					data.Element.SetElementValue(MStructure.Parameters.StringValue, "");
				}

				// The match compares strings, so an Id stored as "07" would not match parameterId
				// 7 and a second Parameter would be added.
				XElement element = data.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue).FirstOrDefault(x => x.Attribute(MStructure.Id.StringValue).Value.Equals(parameterId.ToString()));
				if (element == null)
				{
					element = new XElement(MStructure.Parameter.StringValue, "");
					element.SetAttributeValue(MStructure.Id.StringValue, parameterId);
					data.Element.Element(MStructure.Parameters.StringValue).Add(element);
				}

				element.SetElementValue(MStructure.Value.StringValue, data.Name);
			}
		}

		/// <summary>
		/// Pairs each Result's numeric Id attribute with its Value child's text. The query is
		/// deferred: a null m or Element fails inside the try and returns null after logging, but a
		/// missing Id, missing Value or non-numeric Id throws only when the caller enumerates.
		/// </summary>
		public static IEnumerable<Tuple<int, string>> GetResultsFromMeasurementsXML(TVDMeasurement m)
		{
			try
			{
				return from x in m.Element.Descendants(MStructure.Result.StringValue)
					select new Tuple<int, string>(int.Parse(x.Attribute(MStructure.Id.StringValue).Value), x.Element(MStructure.Value.StringValue).Value);
			}
			catch (Exception exception)
			{
				MLogger.WriteError("Error on GetResultsFromMeasurementsXML", exception, true);
				return null;
			}
		}

		/// <summary>
		/// Like the results reader, but the text is the Limit element's own value, which
		/// concatenates all of its descendant text.
		/// </summary>
		public static IEnumerable<Tuple<int, string>> GetLimitsFromMeasurementsXML(TVDMeasurement m)
		{
			try
			{
				return from x in m.Element.Descendants(MStructure.Limit.StringValue)
					select new Tuple<int, string>(int.Parse(x.Attribute(MStructure.Id.StringValue).Value), x.Value);
			}
			catch (Exception exception)
			{
				MLogger.WriteError("Error on GetLimitsFromMeasurementsXML", exception, true);
				return null;
			}
		}

		public static IEnumerable<Tuple<int, string>> GetParametersFromMeasurementsXML(TVDMeasurement m)
		{
			try
			{
				IEnumerable<Tuple<int, string>> ret = from x in m.Element.Descendants(MStructure.MeasurementParameter.StringValue)
					select new Tuple<int, string>(int.Parse(x.Attribute(MStructure.Id.StringValue).Value), x.Value);
				// Counting enumerates once inside the try, so parse errors here are logged and
				// turned into null; the returned sequence is still deferred and is evaluated again
				// by the caller.
				var c = ret.Count();
				return ret;
			}
			catch (Exception exception)
			{
				MLogger.WriteError("Error on GetParametersFromMeasurementsXML", exception, true);
				return null;
			}
		}

		/// <summary>
		/// Pre-order walk that appends every node whose payload type is exactly TVDStructureObject,
		/// so subclasses are skipped, while children of any node are still visited. Each recursion
		/// level catches, prints and rethrows, so a failure deep in the tree is printed once per
		/// level.
		/// </summary>
		public static void CreateDataSource(RecursiveTreeViewData recNode, ListTreeViewData tvdSource)
		{
			try
			{
				if (recNode.iTVD.GetType() == typeof(TVDStructureObject))
				{
					tvdSource.Add(recNode.iTVD);
				}

				foreach (RecursiveTreeViewData n in recNode.Children)
				{
					CreateDataSource(n, tvdSource);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				throw;
			}
		}
	}

	/// <summary>
	/// Wraps one node for parameter lookups; disposing the mask disposes the wrapped node. Most
	/// members are static XML builders that do not use the wrapped node.
	/// </summary>
	public class TreeViewDataMask : IDisposable
	{
		private ITreeViewData tvData;
		public ITreeViewData TvData
		{
			get => tvData;
			set => tvData = value;
		}

		public TreeViewDataMask(ITreeViewData data)
		{
			tvData = data;
		}

		public PropertyParameterCollection GetParameterCollection()
		{
		     // Pairs the node with its structure-object definition, looked up by ObjectID, and
		     // passes both to ParameterHelper.
		     return ParameterHelper.getParameterCollection(new SelectedObject()
		     {
		         ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tvData.ObjectID)
		         ,TvData = tvData
		     },false);
		}

		public PropertyParameterCollection GetParameterCollection(int[] parameterdIds)
		{
			return ParameterHelper.getParameterCollection(new SelectedObject()
			{
				ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tvData.ObjectID),
				TvData = tvData
			},parameterdIds, false);
		}
		/// <summary>
		/// Upserts parameterXml into the elementGroup child, creating the group when missing. The
		/// first child whose Id attribute equals id is replaced, otherwise parameterXml is
		/// appended; children without an Id are skipped. The Id inside parameterXml is not checked,
		/// so callers must keep it equal to id or the group can collect duplicates.
		/// </summary>
		public static void AddElementToXML(ITreeViewData tvdata, string elementGroup, int id, XElement parameterXml)
		{
			//Defines that a parameter object element exist
			if (tvdata.Element.Element(elementGroup) == null)
			{
				tvdata.Element.SetElementValue(elementGroup, "");
			}

			XElement pairParameter = null;
			try
			{
				//Search for the specific parameter that has to be added/edited
				pairParameter = tvdata.Element.Element(elementGroup).Elements().FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue) != null && ((string) p.Attribute(MStructure.Id.StringValue)).Equals(id.ToString()));
				if (pairParameter == null)
				{
					tvdata.Element.Element(elementGroup).Add(parameterXml);
				}
				else
				{
					pairParameter.ReplaceWith(parameterXml);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Builds a detached element with Id, Name, ParentID, ObjectID and empty Measurements and
		/// Parameters groups; unlike AddXMLElementFromTreeViewObjectToDatasource it also writes
		/// Name and Measurements and attaches the element to nothing.
		/// </summary>
		public static XElement CreateXMLStructureObject(TVDStructureObject tvdata)
		{
			var par = new XElement(MStructure.StructureObject.StringValue);
			par.SetAttributeValue(MStructure.Id.StringValue, tvdata.Id);
			par.SetElementValue(MStructure.Name.StringValue, tvdata.Name);
			par.SetElementValue(MStructure.ParentID.StringValue, tvdata.ParentID);
			par.SetElementValue(MStructure.ObjectID.StringValue, tvdata.ObjectID);
			par.SetElementValue(MStructure.Measurements.StringValue, "");
			par.SetElementValue(MStructure.Parameters.StringValue, "");

            StructureObject streObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tvdata.ObjectID);
                if (streObj.ObjectNamingParameter != null)
                {
                    var namingId = streObj.ObjectNamingParameter.Id;
                    XElement ppar = new XElement(MStructure.Parameter.StringValue);
                    ppar.SetAttributeValue(MStructure.Id.StringValue, namingId);
                    ppar.SetElementValue(MStructure.Value.StringValue, tvdata.Name);
                    par.Element(MStructure.Parameters.StringValue).Add(ppar);
                }

            return par;
		}

		/// <summary>
		/// The first instrument's GuId goes to a single InstrumentGuid child and any further ones
		/// go, in order, into an InstrumentGuids list: with instruments A, B and C the element gets
		/// InstrumentGuid A plus InstrumentGuids holding B and C. With no instruments neither
		/// element is written.
		/// </summary>
		public static XElement CreateXMLMeasurement(TVDMeasurement tvdata)
		{
			var par = new XElement(MStructure.Measurement.StringValue);
			par.SetAttributeValue(MStructure.Id.StringValue, tvdata.Id);
			par.SetElementValue(MStructure.BaseID.StringValue, tvdata.BaseId);
			par.SetElementValue(MStructure.MeasurementID.StringValue, tvdata.ObjectID);
			par.SetElementValue(MStructure.Status.StringValue, (int) tvdata.Status.Value);
			par.SetElementValue(MStructure.MeasurementParameters.StringValue, "");
			if (tvdata.Instruments != null && tvdata.Instruments.Count > 0)
			{
				par.SetElementValue(MStructure.InstrumentGuid.StringValue, tvdata.Instruments[0].GuId);
				if (tvdata.Instruments.Count > 1)
				{
					var l = new XElement(MStructure.InstrumentGuids.StringValue);
					foreach (var instrument in tvdata.Instruments.Skip(1))
					{
						l.Add(new XElement(MStructure.InstrumentGuid.StringValue, instrument.GuId));
					}
					par.Add(l);
				}
			}
			return par;
		}

		public static XElement CreateXMLInspection(TVDInspection tvdInspection)
		{
			var par = new XElement(MStructure.InspectionTest.StringValue);

			par.SetAttributeValue(MStructure.Id.StringValue, tvdInspection.Id);
			// An ObjectID of -1 leaves the object-id child out entirely.
			if (tvdInspection.ObjectID != -1)
				par.SetElementValue(MStructure.IT_ObjectID.StringValue, tvdInspection.ObjectID);

			par.SetElementValue(MStructure.Status.StringValue, (int) tvdInspection.Status.Value);
		    par.SetElementValue(MStructure.IT_BaseTests.StringValue, "");


            if (tvdInspection.Instruments != null && tvdInspection.Instruments.Count > 0)
			{
                par.SetElementValue(MStructure.InstrumentGuid.StringValue, tvdInspection.Instruments[0].GuId);
				if (tvdInspection.Instruments.Count > 1)
				{
					var l = new XElement(MStructure.InstrumentGuids.StringValue);
					foreach (var instrument in tvdInspection.Instruments.Skip(1))
					{
						l.Add(new XElement(MStructure.InstrumentGuid.StringValue, instrument.GuId));
					}
					par.Add(l);
				}
			}
			// The user GUID child is written only when a user is set.
			if (tvdInspection.User != null)
			{
				par.SetElementValue(MStructure.UserGuid.StringValue, tvdInspection.User.GuId);
			}
			return par;
		}
		/// <summary>
		/// Same layout as the standard inspection under a different root name, with no object-id
		/// child.
		/// </summary>
		public static XElement CreateXMLInspection(TVDCustomInspection tvdCustomInspection)
		{
			var par = new XElement(MStructure.CustomInspectionTest.StringValue);
			par.SetAttributeValue(MStructure.Id.StringValue, tvdCustomInspection.Id);
			par.SetElementValue(MStructure.Status.StringValue, (int)tvdCustomInspection.Status.Value);
			par.SetElementValue(MStructure.IT_BaseTests.StringValue, "");
			if (tvdCustomInspection.Instruments != null && tvdCustomInspection.Instruments.Count > 0)
			{
				par.SetElementValue(MStructure.InstrumentGuid.StringValue, tvdCustomInspection.Instruments[0].GuId);
				if (tvdCustomInspection.Instruments.Count > 1)
				{
					var l = new XElement(MStructure.InstrumentGuids.StringValue);
					foreach (var instrument in tvdCustomInspection.Instruments.Skip(1))
					{
						l.Add(new XElement(MStructure.InstrumentGuid.StringValue, instrument.GuId));
					}
					par.Add(l);
				}
			}
			if (tvdCustomInspection.User != null)
			{
				par.SetElementValue(MStructure.UserGuid.StringValue, tvdCustomInspection.User.GuId);
			}
			return par;
		}

		/// <summary>
		/// Same upsert of the name into the naming Parameter as the TreeViewData overload, for
		/// structure-object nodes.
		/// </summary>
		public static void SetNamingParameterValue(TVDStructureObject data, int parameterId)
		{
			if (data.Element != null)
			{

				if (data.Element.Element(MStructure.Parameters.StringValue) == null)
				{
					data.Element.SetElementValue(MStructure.Parameters.StringValue, "");
				}

				XElement element = data.Element.Element(MStructure.Parameters.StringValue).Elements(MStructure.Parameter.StringValue).FirstOrDefault(x => x.Attribute(MStructure.Id.StringValue).Value.Equals(parameterId.ToString()));
				if (element == null)
				{
					element = new XElement(MStructure.Parameter.StringValue, "");
					element.SetAttributeValue(MStructure.Id.StringValue, parameterId);
					data.Element.Element(MStructure.Parameters.StringValue).Add(element);
				}

				element.SetElementValue(MStructure.Value.StringValue, data.Name);
			}
		}
		public static ITreeViewData CreateRootElement(string caption)
		{
			// The root gets a new unique key, parent "-1" and ObjectID 0, and its XML element is
			// built before it is returned.
			var rootElement = new TVDStructureObject(DatabaseUtils.GetUniqueKey(), "-1")
			{
				Name = caption,
				ObjectID = 0
			};

			rootElement.CreateXMLElement();

			return rootElement;
		}
		public void Dispose()
		{
			TvData.Dispose();
		}
	}

	public class ValueObject
	{
		private object dataValue;
		public object DataValue
		{
			get => dataValue;
			set => dataValue = value;
		}

		/// <summary>
		/// Shows a SimpleNode by its Caption, any other value by its own ToString, and null as an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			if (dataValue != null)
			{
                if (dataValue is SimpleNode)
                {
                    return (dataValue as SimpleNode).Caption;
                }
				return dataValue.ToString();
			}
			return string.Empty;
		}
	}

    public class XDataSource : IDisposable
	{
		/// <summary>
		/// Starts with empty detached sections so that a document built lazily from them contains
		/// all four.
		/// </summary>
		public XDataSource()
		{
			XHeader = new XElement(MStructure.Header.StringValue);
			XData = new XElement(MStructure.Data.StringValue);
            XInstruments = new XElement(MStructure.Instruments.StringValue);
            XUsers = new XElement(MStructure.UserDataCol.StringValue);
		}

        private XDocument xdoc;
		public XDocument XDoc
		{
			get
			{
                // The first read with no document builds one from the current sections; XData,
                // XInstruments and XUsers are added without a parent, so they become the nodes
                // inside that document.
                if (xdoc == null)
                {
                    xdoc = createNewXDoc();
                }

                return xdoc;
            }
			set
			{
				this.xdoc = value;
				// Assigning null stores null but leaves the section properties unchanged, because
				// the split returns early on a null root.
				SplitStructureXML(xdoc?.Element(MStructure.Database.StringValue));
			}
		}
		private XDocument createNewXDoc()
		{
			var doc = DatasourceHelper.createNewXDocument();
			doc.Element(MStructure.Database.StringValue).Add(DatasourceHelper.createNewHeader(XHeader));
			doc.Element(MStructure.Database.StringValue).Add(XData);
			doc.Element(MStructure.Database.StringValue).Add(XInstruments);
			doc.Element(MStructure.Database.StringValue).Add(XUsers);
			// The CRC covers the document as first built and is written only here, so later
			// changes to the sections are not reflected in the Id attribute.
			CRCheck crcheck = new CRCheck();
			string content = crcheck.getContentForElsalixCrcChecking(doc.ToString());
			string crc = crcheck.ComputeCRC(content);
			doc.Element(MStructure.Database.StringValue).SetAttributeValue(MStructure.Id.StringValue, crc);
			return doc;
		}
		/// <summary>
		/// Header and Data are taken as found and are null when absent, while the Instruments and
		/// user sections are created empty in the loaded document when missing, so those two
		/// properties are set after any split of a non-null root.
		/// </summary>
		private void SplitStructureXML(XElement XDatabaseElement)
		{
			if (XDatabaseElement == null)
				return;

			XHeader = XDatabaseElement.Element(MStructure.Header.StringValue);
			XData = XDatabaseElement.Element(MStructure.Data.StringValue);

            if(XDatabaseElement.Element(MStructure.Instruments.StringValue) == null)
            {
                XDatabaseElement.SetElementValue(MStructure.Instruments.StringValue, "");
            }
			XInstruments = XDatabaseElement.Element(MStructure.Instruments.StringValue);

            if (XDatabaseElement.Element(MStructure.UserDataCol.StringValue) == null)
            {
                XDatabaseElement.SetElementValue(MStructure.UserDataCol.StringValue, "");
            }
            XUsers = XDatabaseElement.Element(MStructure.UserDataCol.StringValue);
		}

		public XElement XData { get; set; }
		public XElement XHeader { get; set; }
		public XElement XInstruments { get; set; }
		public XElement XUsers { get; set; }
		public XElement MetaDatas { get; set; }

		/// <summary>
		/// Only drops references; because XDoc is cleared last, a later read of XDoc builds a new
		/// document from the now-null sections.
		/// </summary>
		public void Dispose()
		{
			XData = null;
			XHeader = null;
			XInstruments = null;
			XUsers = null;
			XDoc = null;
			MetaDatas = null;
		}
	}
}
