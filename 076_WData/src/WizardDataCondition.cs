/*
 * Groups serializable condition types. A RowDataCondition ties a function id to a
 * ConditionalParameter, which holds a parameter id and value, and to a WizardDataConditionOutput,
 * which holds an output id and a MeasurementType. RowDataCondtionCollection is a list of them. All
 * are plain holders with no logic.
 */
using System;
using System.Collections.Generic;
using Manager.AppUtility;

namespace WData
{
	[Serializable]
	public class WizardDataCondition
	{
		[Serializable]
		public class RowDataCondition
		{
			public int FunctionID { get; set; }
			public ConditionalParameter ConditionalParameter { get; set; }
			public WizardDataConditionOutput OutputType { get; set; }
		}
		[Serializable]
		public class ConditionalParameter
		{
			public ConditionalParameter(int id, string value)
			{
				ParameterId = id;
				ParameterValue = value;
			}
			public int ParameterId { get; set; }
			public string ParameterValue { get; set; }
		}
		[Serializable]
		public class WizardDataConditionOutput
		{
			private object measurementResult;

			public WizardDataConditionOutput(int outputId, MeasurementType measurementType)
			{
				OutputId = outputId;
				SearchingType = measurementType;
			}
			/// <summary>
			/// This constructor only stores the result object, so OutputId stays 0 and
			/// SearchingType stays at its default value.
			/// </summary>
			public WizardDataConditionOutput(object measurementResult)
			{
				this.measurementResult = measurementResult;
			}

			public int OutputId { get; set; }
			public MeasurementType SearchingType { get; set; } // MeasurementType
		}
		[Serializable]
		public class RowDataCondtionCollection : List<RowDataCondition>
		{
		}
	}
}
