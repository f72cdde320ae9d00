/*
 * Carries one result row: the function id, the parameter, additional parameter, result, additional
 * result and limit ids and values, a status and a tree node. Each Convert method passes one of the
 * stored values to DataConverter.ConvertStoredValue together with a WizardParameter supplied by
 * the caller. The display format therefore comes from that parameter and not from the row.
 */
using System.Collections.Generic;
using InterLayer.Common.Statuses;
using InterLayer.Wizard.WizardParameters;
using Manager.Database.Interfaces;
using Manager.Util;

namespace WData
{
	public class RowDataValueObject
	{
		public int FunctionId { get; set; }

		public int? ParameterId { get; set; }

		public NameValuePair ParameterNameValuePair { get; set; }

		public int? AditionalParameterId { get; set; }

		public string AditionalParameterValue { get; set; }

		public int? ResultId { get; set; }

		public string ResultValue { get; set; }

		public int? AditionResultId { get; set; }

		public string AditionResultValue { get; set; }

		public int? LimitId { get; set; }

		public string LimitValue { get; set; }

		public GeneralStatusWraper Status { get; set; }

		public ITreeViewData treeViewData { get; set; }

		public string ConvertResultValue(WizardParameter wp)
		{
			return DataConverter.ConvertStoredValue(wp, ResultValue);
		}

		public string ConvertAdditionalResultValue(WizardParameter wp)
		{
			return DataConverter.ConvertStoredValue(wp, AditionResultValue);
		}

		public string ConvertParameterValue(WizardParameter wp)
		{
			// ParameterNameValuePair must be set; if it is null, this line throws
			// NullReferenceException.
			return DataConverter.ConvertStoredValue(wp, ParameterNameValuePair.Value);
		}

		public string ConvertAdditionalParameterValue(WizardParameter wp)
		{
			return DataConverter.ConvertStoredValue(wp, AditionalParameterValue);
		}
	}

	/// <summary>
	/// A named list type for passing rows around; it adds nothing to List.
	/// </summary>
	public class RowDataValueObjects : List<RowDataValueObject>
	{
	}

}
