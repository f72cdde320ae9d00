/*
 * Pulls report values out of the XML held by tree-view nodes and merges wizard data sets. The
 * GetRowDataValueObject overloads walk a RecursiveTreeViewData tree, passing down through visible
 * autotest children. Each visible measurement node whose ObjectID matches the requested function
 * becomes a RowDataValueObject holding parameter, result, status, additional or limit values, and
 * CompareResults can then pick one of those rows with an IStatusRule. GetRowDataValue does a
 * similar lookup directly over a node's measurement XML under a set of conditions. addStoredData
 * and addImageStoredData upsert values into an object's stored-data list keyed by wizard parameter
 * id, and the two merge methods fold loaded or template data into a freshly created WizardData and
 * return it.
 */
namespace WData
{
	using global::InterLayer.Common.Statuses;
	using global::InterLayer.Wizard.WizardParameters;
	using Manager.Database;
	using Manager.Database.GUIDataHelper;
	using Manager.Database.Interfaces;
	using Manager.Database.Rules;
	using Manager.Util;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Linq;
	using System.Xml.Linq;
	using WData.Exceptions;
	using WData.Interfaces;
	using static global::InterLayer.InterLayer;
	using MMeasurementParameter = InterLayer.Measurements.DataSets.Parameter.MeasurementParameter;
	using MStructure = Manager.Util.MStructure;
	using ResourceDealer = ResourceDealer.Properties;

	[Serializable]
	public static class WizardDataHelper
	{
		/// <summary>
		/// Picks one row from the sequence using statusRule.CompareResults(candidate, current). An
		/// empty sequence returns a fresh RowDataValueObject with no values, not null.
		/// </summary>
		public static RowDataValueObject CompareResults(IEnumerable<RowDataValueObject> items, IStatusRule statusRule)
		{
			var result = new RowDataValueObject();
			// Seeded with IsBetter so the first item is kept even though no comparison has run for
			// it yet.
			var resultComparison = ResultComparison.IsBetter;
			foreach (var item in items)
			{
				// The first item is always taken as the starting candidate. After that, an item
				// replaces the current one only when the rule reports IsBetter against
				// it. Across the whole sequence this keeps the last item that beat its
				// predecessor, not a global best.
				if (result.ResultValue == null)
					result = item;
				else
					resultComparison = statusRule.CompareResults(item.ResultValue, result.ResultValue);

				if (resultComparison == ResultComparison.IsBetter)
				{
					result = item;
				}
			}

			return result;
		}

		/// <summary>
		/// For each condition, a measurement counts when its MeasurementID equals the condition's
		/// FunctionID and some Parameter descendant has both the condition's parameter id attribute
		/// and its value. From each such measurement, the Result with the condition's OutputId is
		/// collected. Only the first collected value is returned, keyed by wizardParameterId, and
		/// the method returns null when nothing matched.
		/// </summary>
		public static WizardRowData GetRowDataValue(ITreeViewData tvData, string wizardParameterId, WizardDataCondition.RowDataCondtionCollection coll)
		{
			var resultValues = new List<string>();
			foreach (var dataCondition in coll)
			{
				var measuremens = tvData.Element.Element(MStructure.Measurements.StringValue).Elements(MStructure.Measurement.StringValue).Where(f => f.Element(MStructure.MeasurementID.StringValue).Value.Equals(dataCondition.FunctionID.ToString()));
				// Conditions without a ConditionalParameter contribute nothing.
				if (dataCondition.ConditionalParameter != null && measuremens.Count() != 0)
				{
					foreach (var measurem in measuremens)
					{
						if (measurem.Descendants(MStructure.Parameter.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(dataCondition.ConditionalParameter.ParameterId.ToString()) && p.Value.Equals(dataCondition.ConditionalParameter.ParameterValue)) != null)
						{
							// The explicit string cast of a missing XElement yields null. A
							// matching measurement without the requested result therefore still
							// adds an entry, and if it is first, RowDataValue is null instead of
							// the method returning null.
							resultValues.Add((string)measurem.Descendants(MStructure.Result.StringValue).FirstOrDefault(r => r.Attribute(MStructure.Id.StringValue).Value.Equals(dataCondition.OutputType.OutputId.ToString())));
						}
					}
				}
			}

			// Example: two conditions matching values "5" and "7" in that order give RowDataValue
			// "5"; later matches are ignored.
			if (resultValues.Count != 0)
				return (new WizardRowData
				{
					Key = wizardParameterId,
					RowDataValue = resultValues[0]
				});
			else
				return null;
		}

		/// <summary>
		/// Fills obj.ParameterNameValuePair from the first MeasurementParameter descendant whose Id
		/// attribute equals parameterId. It leaves the pair untouched when parameterId is null or
		/// no such element exists.
		/// </summary>
		private static void GetParameterValue(int? parameterId, RecursiveTreeViewData func, RowDataValueObject obj)
		{
			if (parameterId.HasValue)
			{
				var paramVal = (string)func.iTVD.Element.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(q => q.Attribute(MStructure.Id.StringValue).Value.Equals(parameterId.ToString()));

				if (paramVal != null)
				{
					// When the parameter definition's ValueDataType.Id is 9, the raw XML text is
					// used for both parts of the pair with no lookup.
					if (IntLayer.MeasurementParameters.GetById(parameterId.Value).ValueDataType.Id == 9)
					{
						obj.ParameterNameValuePair = new NameValuePair(paramVal, paramVal);
						return;
					}

					// Otherwise the raw text is treated as a key and matched against the
					// parameter's defined Values by KeyStringName. If no value matches, the pair
					// is built with null caption and null name.
					var simpleNode = IntLayer.MeasurementParameters.GetById(parameterId.Value).Values.FirstOrDefault(x => x.KeyStringName.Equals(paramVal));
					obj.ParameterNameValuePair = new NameValuePair(simpleNode?.Caption, simpleNode?.Name);
				}
			}
		}

		/// <summary>
		/// Searches depth-first: visible autotest children are searched first, then this node's
		/// direct visible measurement children are checked for ObjectID equal to functionId. Hidden
		/// nodes and everything under them are ignored. A node without a Children list returns
		/// false.
		/// </summary>
		public static bool FunctionExists(RecursiveTreeViewData recData, int functionId)
		{
			if (recData.Children == null) return false;

			foreach (var itreeViewData in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDAutotest))
			{
				if (FunctionExists(itreeViewData, functionId)) return true;
			}

			return recData.Children.Any(x => x.VisibleInReport && x.iTVD is TVDMeasurement && x.iTVD.ObjectID == functionId);
		}

		/// <summary>
		/// Collects a row for every visible measurement with ObjectID functionID in the subtree,
		/// reaching them only through visible autotest nodes. Rows from nested autotests are added
		/// before this node's own measurements, so the list is in depth-first order.
		/// </summary>
		public static List<RowDataValueObject> GetRowDataValueObject(RecursiveTreeViewData recData, int functionID, int? parameterId, int? resultId)
		{
			RowDataValueObject obj = null;
			var rowDataValueObjects = new List<RowDataValueObject>();
			// Unlike FunctionExists, a null Children list throws here, including on any visible
			// autotest child reached by the recursion.
			if (recData.Children == null) throw new ArgumentNullException("Childreen");

			foreach (var itreeViewData in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDAutotest))
			{
				rowDataValueObjects.AddRange(GetRowDataValueObject(itreeViewData, functionID, parameterId, resultId));
			}

			foreach (var func in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDMeasurement && x.iTVD.ObjectID == functionID))
			{
				obj = new RowDataValueObject();
				obj.FunctionId = functionID;
				obj.ParameterId = parameterId;
				obj.ResultId = resultId;
				obj.treeViewData = func.iTVD;
				GetParameterValue(parameterId, func, obj);
				// Only the first Result element whose Id attribute matches resultId is read. Its
				// Value becomes ResultValue, and its Status is stored only when
				// GeneralStatusWraper.TryParse accepts it; otherwise Status keeps its default.
				var resultData = func.iTVD.Element.Descendants(MStructure.Result.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(resultId.ToString()));
				if (resultData != null)
				{
					obj.ResultValue = (string)resultData.Element(MStructure.Value.StringValue);
					GeneralStatusWraper status;
					if (GeneralStatusWraper.TryParse((string)resultData.Element(MStructure.Status.StringValue), out status))
						obj.Status = status;
				}

				// remove on empty parame value and also so empty result
				if (!string.IsNullOrEmpty(obj.ParameterNameValuePair?.Value) || !string.IsNullOrEmpty(obj.ResultValue))
					rowDataValueObjects.Add(obj);
			}

			return rowDataValueObjects;
		}

		/// <summary>
		/// Does the same walk, lookups and filtering as the previous overload. It also reads a
		/// second Result element, selected by aditionResultId, into AditionResultValue.
		/// </summary>
		public static List<RowDataValueObject> GetRowDataValueObject(RecursiveTreeViewData recData, int functionID, int? parameterId, int? resultId, int? aditionResultId)
		{
			RowDataValueObject obj = null;
			var rowDataValueObjects = new List<RowDataValueObject>();
			if (recData.Children == null) throw new ArgumentNullException("Childreen");

			foreach (var itreeViewData in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDAutotest))
			{
				rowDataValueObjects.AddRange(GetRowDataValueObject(itreeViewData, functionID, parameterId, resultId, aditionResultId));
			}

			foreach (var func in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDMeasurement && x.iTVD.ObjectID == functionID))
			{
				obj = new RowDataValueObject();
				obj.FunctionId = functionID;
				obj.ParameterId = parameterId;
				obj.ResultId = resultId;
				obj.AditionResultId = aditionResultId;
				obj.treeViewData = func.iTVD;
				GetParameterValue(parameterId, func, obj);
				var resultData = func.iTVD.Element.Descendants(MStructure.Result.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(resultId.ToString()));
				if (resultData != null)
				{
					obj.ResultValue = (string)resultData.Element(MStructure.Value.StringValue);
					GeneralStatusWraper status;
					if (GeneralStatusWraper.TryParse((string)resultData.Element(MStructure.Status.StringValue), out status))
						obj.Status = status;
				}

				// AditionResultValue is not part of the keep-row test below, so a row holding only
				// an additional result is not added.
				var aditionResultData = func.iTVD.Element.Descendants(MStructure.Result.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(aditionResultId.ToString()));
				if (aditionResultData != null)
					obj.AditionResultValue = (string)aditionResultData.Element(MStructure.Value.StringValue);

				// remove on empty parame value and also so empty result
				if (!string.IsNullOrEmpty(obj.ParameterNameValuePair?.Value) || !string.IsNullOrEmpty(obj.ResultValue))
					rowDataValueObjects.Add(obj);
			}

			return rowDataValueObjects;
		}

		/// <summary>
		/// Upserts a value. The first StoredData with this parameter's Id gets the new value, or a
		/// new entry is appended, and a null wizardParameter makes the call do nothing. Example:
		/// calling with "A" and then "B" for the same parameter leaves one entry holding "B".
		/// </summary>
		public static void addStoredData(WizardParameter wizardParameter, IWizardObject objekt, string propertyValue)
		{
			StoredData storedValue = null;
			if (wizardParameter != null)
			{
				storedValue = objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == wizardParameter.Id);
				if (storedValue == null)
				{
					storedValue = new StoredData
					{
						WizardParameterId = wizardParameter.Id,
						Value = propertyValue
					};
					objekt.WizardObjectData.WizardStoredData.Add(storedValue);
				}
				else
				{
					storedValue.Value = propertyValue;
				}
			}
		}

		/// <summary>
		/// Uses the same upsert as addStoredData, but stores the string returned by
		/// MImage.ImageToBase64 for the image with ImageFormat.Jpeg.
		/// </summary>
		public static void addImageStoredData(WizardParameter wizardParameter, IWizardObject objekt, Image propertyValue)
		{
			StoredData storedValue = null;
			if (wizardParameter != null)
			{
				storedValue = objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == wizardParameter.Id);
				if (storedValue == null)
				{
					storedValue = new StoredData
					{
						WizardParameterId = wizardParameter.Id,
						Value = MImage.ImageToBase64(propertyValue, ImageFormat.Jpeg)
					};
					objekt.WizardObjectData.WizardStoredData.Add(storedValue);
				}
				else
				{
					storedValue.Value = MImage.ImageToBase64(propertyValue, ImageFormat.Jpeg);
				}
			}
		}

		/// <summary>
		/// Extends the previous overload with AditionalParameterValue. That value is the raw text
		/// of the MeasurementParameter element matching aditionParameterId, taken without the value
		/// lookup that GetParameterValue performs.
		/// </summary>
		public static List<RowDataValueObject> GetRowDataValueObject(RecursiveTreeViewData recData, int functionID, int? parameterId, int? resultId, int? aditionResultId, int? aditionParameterId)
		{
			RowDataValueObject obj = null;
			var rowDataValueObjects = new List<RowDataValueObject>();
			if (recData.Children == null) throw new ArgumentNullException("Childreen");

			foreach (var itreeViewData in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDAutotest))
			{
				rowDataValueObjects.AddRange(GetRowDataValueObject(itreeViewData, functionID, parameterId, resultId, aditionResultId, aditionParameterId));
			}

			foreach (var func in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDMeasurement && x.iTVD.ObjectID == functionID))
			{
				obj = new RowDataValueObject();
				obj.FunctionId = functionID;
				obj.ParameterId = parameterId;
				obj.AditionalParameterId = aditionParameterId;
				obj.ResultId = resultId;
				obj.AditionResultId = aditionResultId;
				obj.treeViewData = func.iTVD;
				GetParameterValue(parameterId, func, obj);

				// With no additional parameter id, AditionalParameterValue stays unset and only
				// the main parameter is resolved.
				if (aditionParameterId != null)
					obj.AditionalParameterValue = (string)func.iTVD.Element.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(aditionParameterId.ToString()));

				var resultData = func.iTVD.Element.Descendants(MStructure.Result.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(resultId.ToString()));
				if (resultData != null)
				{
					obj.ResultValue = (string)resultData.Element(MStructure.Value.StringValue);
					GeneralStatusWraper status;
					if (GeneralStatusWraper.TryParse((string)resultData.Element(MStructure.Status.StringValue), out status))
						obj.Status = status;
				}

				var aditionResultData = func.iTVD.Element.Descendants(MStructure.Result.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(aditionResultId.ToString()));
				if (aditionResultData != null)
					obj.AditionResultValue = (string)aditionResultData.Element(MStructure.Value.StringValue);

				// remove on empty parame value and also so empty result
				if (!string.IsNullOrEmpty(obj.ParameterNameValuePair?.Value) || !string.IsNullOrEmpty(obj.ResultValue))
					rowDataValueObjects.Add(obj);
			}

			return rowDataValueObjects;
		}

		/// <summary>
		/// Walks the tree with the same recursion and Children check, but fills limit data only.
		/// GetParameterValue and the Result lookups are not run in this overload.
		/// </summary>
		public static List<RowDataValueObject> GetRowDataValueObject(RecursiveTreeViewData recData, int functionID, int? parameterId, int? resultId, int? aditionResultId, int? aditionParameterId, int? limitId)
		{
			RowDataValueObject obj = null;
			var rowDataValueObjects = new List<RowDataValueObject>();
			if (recData.Children == null) throw new ArgumentNullException("Childreen");

			foreach (var itreeViewData in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDAutotest))
			{
				rowDataValueObjects.AddRange(GetRowDataValueObject(itreeViewData, functionID, parameterId, resultId, aditionResultId, aditionParameterId, limitId));
			}

			foreach (var func in recData.Children.Where(x => x.VisibleInReport && x.iTVD is TVDMeasurement && x.iTVD.ObjectID == functionID))
			{
				obj = new RowDataValueObject();
				obj.FunctionId = functionID;
				obj.ParameterId = parameterId;
				obj.AditionalParameterId = aditionParameterId;
				obj.ResultId = resultId;
				obj.AditionResultId = aditionResultId;
				obj.LimitId = limitId;
				obj.treeViewData = func.iTVD;

				// Reads the text of the first Limit element whose Id attribute matches limitId.
				if (limitId != null)
					obj.LimitValue = (string)func.iTVD.Element.Descendants(MStructure.Limit.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(limitId.ToString()));

				var resultData = func.iTVD.Element.Descendants(MStructure.Limit.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(limitId.ToString()));
				if (resultData != null)
					obj.LimitValue = (string)resultData.Element(MStructure.Value.StringValue);

				// remove on empty parame value and also so empty result
				if (!string.IsNullOrEmpty(obj.ParameterNameValuePair?.Value) || !string.IsNullOrEmpty(obj.ResultValue) || !string.IsNullOrEmpty(obj.LimitValue))
					rowDataValueObjects.Add(obj);
			}

			return rowDataValueObjects;
		}

		/// <summary>
		/// Each new structure object is merged with the loaded object that has the same Id, through
		/// MergeStructureObject on the new object's data, with recreatingFromTemplate passed
		/// through. New objects without a loaded counterpart keep their state, and loaded objects
		/// with no new counterpart are not carried over. The new instance is changed in place and
		/// returned.
		/// </summary>
		public static WizardData MergeWizardData(string reportName, WizardData loadedWizardData, WizardData newCreatedWizardData, bool recreatingFromTemplate = false)
		{
			try
			{
				foreach (var structureObject in newCreatedWizardData.WizardStructureObjectList)
				{
					var compareWith = loadedWizardData.WizardStructureObjectList.FirstOrDefault(x => x.Id == structureObject.Id);
					if (compareWith == null) continue;

					if (structureObject != null)
					{
						structureObject.WizardObjectData.MergeStructureObject(structureObject, compareWith, recreatingFromTemplate);
					}
					else
					{
						throw new NotImplementedException("Not implemented yet");
					}
				}
			}
			catch (Exception e)
			{
				// Any failure inside the loop is rethrown as a plain Exception with the original
				// as InnerException.
				throw new Exception("Error on merge data", e);
			}

			return newCreatedWizardData;
		}

		public static WizardData MergeTempalateAndWizardData(WizardData templateWizardData, WizardData newCreatedWizardData)
		{
			// This check runs before the try block, so a certificate mismatch surfaces as a
			// WizardDataException carrying the template data rather than being wrapped.
			if (templateWizardData.Header.CertificateId != newCreatedWizardData.Header.CertificateId) throw new WizardDataException(string.Format(ResourceDealer.Messages.ErrorNotCompatibleTemplateAndReport, templateWizardData.Header.CertificateName, newCreatedWizardData.Header.CertificateName), templateWizardData);

			try
			{
				foreach (var structureObject in newCreatedWizardData.WizardStructureObjectList)
				{
					// Template objects are matched by ObjectID, not by Id as in MergeWizardData,
					// and are always merged with recreatingFromTemplate set to false.
					var compareWith = templateWizardData.WizardStructureObjectList.FirstOrDefault(x => x.ObjectID == structureObject.ObjectID);
					if (compareWith == null) continue;

					if (structureObject != null)
					{
						structureObject.WizardObjectData.MergeStructureObject(structureObject, compareWith, false);
					}
					else
					{
						throw new NotImplementedException("Not implemented yet");
					}
				}

				// Each template GUI setting is rebuilt from its ToXML output and added to the new
				// data's settings. Existing settings there are not cleared first.
				foreach (var guiSettingData in templateWizardData.WizardGuiSettings)
				{
					newCreatedWizardData.WizardGuiSettings.Add(new GuiSettingData(guiSettingData.ToXML()));
				}
			}
			catch (Exception e)
			{
				// As in MergeWizardData, any error inside, including one from rebuilding GUI
				// settings, is wrapped with the original as InnerException.
				throw new Exception("Error on merge template and data", e);
			}

			return newCreatedWizardData;
		}
	}
}
