/*
 * Turns wizard parameter values into display strings, choosing a conversion from the numeric id of
 * the parameter's value data type. ConvertStoredValue accepts a value of any type, and
 * GetDateString parses a date string and formats it in the current UI culture. Both methods are
 * static and keep no state between calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using InterLayer.Wizard.WizardParameters;
using Manager.Util;

namespace WData
{
	public static class DataConverter
	{
		public static string ConvertStoredValue(WizardParameter wParameter, object dataValue)
		{
			// A null value always yields an empty string, so none of the branches below ever
			// receives null.
			if (dataValue == null)
				return "";

			string retValue = "";

			switch (wParameter.ValueDataType.Id)
			{
				case (int)MParameterValueDataType.Date:
				case (int)MParameterValueDataType.Time:
				case (int)MParameterValueDataType.DateTime:
					// A real DateTime is formatted by MDateTime.GetSolrerelFormat; any other
					// object, such as a string that was already stored in text form, is passed
					// through unchanged via ToString.
					if (dataValue is DateTime)
						retValue = MDateTime.GetSolrerelFormat(dataValue as DateTime?);
					else
						retValue = dataValue.ToString();
					break;
				case (int)MParameterValueDataType.Measure:
				case (int)MParameterValueDataType.Cost:
					retValue = Convert.ToString(dataValue);
					break;
				case (int)MParameterValueDataType.StringForUnits:
				case (int)MParameterValueDataType.NumericForUnits:
					if (null != dataValue)
					{
						// The value's text is parsed as a StoredValue and rescaled to the
						// parameter's UnitAndPrefix. IsUnitAppendable then decides whether the
						// unit text stays in the result or is stripped from it.
						StoredValue sValue = new StoredValue(dataValue.ToString());
						if (wParameter.IsUnitAppendable)
							retValue = sValue.ConvertToNewPrefix(wParameter.UnitAndPrefix).ToString();
						else
							retValue = sValue.ConvertToNewPrefix(wParameter.UnitAndPrefix).ToStringWithoutPrefUnit(true);
					}
					break;
				default:
					// Other types unwrap a NameValuePair to its Value; any other object has its
					// carriage returns removed.
					if (dataValue is NameValuePair)
						retValue = ((NameValuePair) dataValue).Value;
					else
						retValue = null != dataValue ? MXElement.RemoveCarriageReturn(dataValue.ToString()) : null;
					break;
			}

			return retValue;
		}

		[SuppressMessage("ReSharper", "SwitchStatementMissingSomeCases")]
		public static string GetDateString(WizardParameter wParameter, string dataValue)
		{
			string retValue = "";

			// DateTime.Parse throws on null or unparsable text. Date uses the short date pattern
			// "d", Time uses the long time pattern "T", and DateTime and every other type use the
			// general pattern "G".
			switch (wParameter.ValueDataType.Id)
			{
				case (int)MParameterValueDataType.Date:
					retValue = DateTime.Parse(dataValue).ToString("d", CultureInfo.CurrentUICulture);
					break;
				case (int)MParameterValueDataType.Time:
					retValue = DateTime.Parse(dataValue).ToString("T", CultureInfo.CurrentUICulture);
					break;
				case (int)MParameterValueDataType.DateTime:
					retValue = DateTime.Parse(dataValue).ToString("G", CultureInfo.CurrentUICulture);
					break;
				default:
					retValue = DateTime.Parse(dataValue).ToString("G", CultureInfo.CurrentUICulture);
					break;
			}

			return retValue;
		}
	}
}
