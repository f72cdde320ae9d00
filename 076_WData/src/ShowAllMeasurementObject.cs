/*
 * Builds the cell list for a measurement table shown in the GUI. AddResultValues and
 * AddParameterValues walk the rows and append one TableMeasurementObject per row, keyed by the
 * row's tree node id, with the column taken from the parameter's id. When a row has an additional
 * value, its cell text is "additional/main". AddValue appends a single given cell.
 * TableMeasurementObject runs its value through DataConverter again on construction.
 */
using System;
using System.Collections.Generic;
using InterLayer.Wizard.WizardParameters;
using Manager.Util;

namespace WData
{
	public class ShowAllMeasurementObject
	{
		public void AddResultValues(WizardParameter wizP, IEnumerable<RowDataValueObject> values)
		{
			foreach (var rowDataValueObject in values)
			{
				// An empty or null additional result gives the main result alone. Otherwise the
				// additional result comes first, then a slash, then the main result: additional
				// "2" and main "5" give "2/5". Each row's treeViewData must be non-null.
				if (string.IsNullOrEmpty(rowDataValueObject.AditionResultValue))
				{
					TableCellData.Add(new TableMeasurementObject(wizP,
					                                             rowDataValueObject.treeViewData.Id,
					                                             rowDataValueObject.ConvertResultValue(wizP)));
				}
				else
				{
					TableCellData.Add(new TableMeasurementObject(
						wizP, rowDataValueObject.treeViewData.Id,
						rowDataValueObject.ConvertAdditionalResultValue(wizP) + "/" +
						rowDataValueObject.ConvertResultValue(wizP)));
				}
			}
		}

		/// <summary>
		/// The column comes from wizP, but the main result is formatted with wizParKey and the
		/// additional result with wizParAdd, so the two halves can use different units. The joined
		/// string is converted once more with wizP inside the constructor.
		/// </summary>
		public void AddResultValues(WizardParameter wizP, WizardParameter wizParKey, WizardParameter wizParAdd,
									IEnumerable<RowDataValueObject> values)
		{
			foreach (var rowDataValueObject in values)
			{
				if (string.IsNullOrEmpty(rowDataValueObject.AditionResultValue))
				{
					TableCellData.Add(new TableMeasurementObject(wizP,
																 rowDataValueObject.treeViewData.Id,
																 rowDataValueObject.ConvertResultValue(wizParKey)));
				}
				else
				{
					TableCellData.Add(new TableMeasurementObject(
						wizP, rowDataValueObject.treeViewData.Id,
						rowDataValueObject.ConvertAdditionalResultValue(wizParAdd) + "/" +
						rowDataValueObject.ConvertResultValue(wizParKey)));
				}
			}
		}

		public void AddParameterValues(WizardParameter wizP, IEnumerable<RowDataValueObject> values)
		{
			foreach (var rowDataValueObject in values)
			{
				// Works like the result overload, but on the parameter values; each row needs a
				// non-null ParameterNameValuePair.
				if (string.IsNullOrEmpty(rowDataValueObject.AditionalParameterValue))
				{
					TableCellData.Add(new TableMeasurementObject(wizP,
					                                             rowDataValueObject.treeViewData.Id,
					                                             rowDataValueObject.ConvertParameterValue(wizP)));
				}
				else
				{
					TableCellData.Add(new TableMeasurementObject(
						wizP, rowDataValueObject.treeViewData.Id,
						rowDataValueObject.ConvertAdditionalParameterValue(wizP) + "/" +
						rowDataValueObject.ConvertParameterValue(wizP)));
				}
			}
		}

		public void AddValue(WizardParameter wizP, string mid, string v)
		{
			// v is converted with wizP inside the constructor; Index keeps its default of 1.
			TableCellData.Add(new TableMeasurementObject(wizP, mid, v));
		}

		public void AddValue(WizardParameter wizP, string mid, string v, int index)
		{
			// Same as AddValue above, but with an explicit Index.
			TableCellData.Add(new TableMeasurementObject(wizP, mid, v, index));
		}

		// the objects for showing the measurements in gui
		public List<TableMeasurementObject> TableCellData { get; set; } = new List<TableMeasurementObject>();
	}

	public sealed class TableMeasurementObject
	{
		public TableMeasurementObject(WizardParameter wizardParameter, string id, string resultValue)
		{
			// Columnid takes the parameter's id, and Value is the converted text, so it is never
			// null.
			Columnid = wizardParameter.Id;
			Mid = id;
			Value = DataConverter.ConvertStoredValue(wizardParameter, resultValue);
		}

		public TableMeasurementObject(WizardParameter wizardParameter, string id, string resultValue, int index)
			: this(wizardParameter, id, resultValue)
		{
			Index = index;
		}

		//  mid: 1_0_1_47
		public string Mid { get; set; }

		// id of column position
		public int Columnid { get; set; }

		public string Value { get; set; }

		/// <summary>
		/// Keeps the value 1 unless the four-argument constructor sets it.
		/// </summary>
		public int Index { get; set; } = 1;
		
	}
}
