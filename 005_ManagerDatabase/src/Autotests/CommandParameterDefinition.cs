/*
 * Defines the parameter types used by autotest commands. CommandParameter holds id, name, caption,
 * type, a value list, a default, UBasic code, a dependency pair and an optional on-the-fly flag. A
 * copy made from another parameter keeps a reference to its source as ParameterDefinition.
 * CommandParameters is a binding list with lookup by id. CommandParameterDefinition has no
 * members.
 */
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Manager.Database.Autotests
{
	public class CommandParameterDefinition
	{
		public CommandParameterDefinition()
		{

		}
	}

	[Serializable]
	public class CommandParameter : INotifyPropertyChanged
	{
		/// <summary>
		/// Commands pass their details through "as CommandParameter", so a detail that is not a
		/// CommandParameter arrives here as null and triggers this exception. The Values list is
		/// shared with the source, not copied, and Description is not carried over.
		/// </summary>
		public CommandParameter(CommandParameter commandParameterDefinition)
		{
			if (commandParameterDefinition  == null)
				throw new NullReferenceException("CommandParameter is null!");
			parameterDefinition = commandParameterDefinition;
			Id = parameterDefinition.Id;
			Name = parameterDefinition.Name;
			Caption = parameterDefinition.Caption;
			TypeId = parameterDefinition.TypeId;
			Values = parameterDefinition.Values;
			Value = parameterDefinition.Value;
			DefaultValue = parameterDefinition.DefaultValue;
			UBasicCode = parameterDefinition.UBasicCode;
			HiddenDependsOn = parameterDefinition.HiddenDependsOn;
			OnTheFly = parameterDefinition.OnTheFly;
		}

		public CommandParameter()
		{

		}

		/// <summary>
		/// The element is only stored; none of the properties are filled from it.
		/// </summary>
		public CommandParameter(System.Xml.Linq.XElement parameter)
		{
			this.parameter = parameter;
		}

		private bool? onTheFly = null;

		public int Id { get; set; }
		public string Name { get; set; }
		public string Caption { get; set; }
		public string Description { get; set; }
		public CommandParameterType TypeId { get; set; }
		public List<object> Values { get; set; }
		public object DefaultValue { get; set; }
		public string UBasicCode { get; set; }
		public bool? OnTheFly
		{
			get => onTheFly;
			set
			{
				onTheFly = value;
			}
		}

		private string _value;
		/// <summary>
		/// Value is the only property that raises PropertyChanged.
		/// </summary>
		public string Value
		{
			get => _value;
			set
			{
				_value = value;
				OnPropertyChanged("Value");
			}
		}

		public KeyValuePair<int, string> HiddenDependsOn { get; set; }

		private CommandParameter parameterDefinition;
		public CommandParameter ParameterDefinition
		{
			get { return parameterDefinition; }
			set { parameterDefinition = value; }
		}

		private System.Xml.Linq.XElement parameter;

		/// <summary>
		/// Only Id, a non-null Value and a non-null OnTheFly are written, with OnTheFly as
		/// lowercase "true" or "false".
		/// </summary>
		public System.Xml.Linq.XElement ToXML()
		{
			System.Xml.Linq.XElement xElement = new System.Xml.Linq.XElement(MStructure.AT_CommandParameter.StringValue, new System.Xml.Linq.XAttribute(MStructure.Id.StringValue, Id));
			if (Value != null)
				xElement.SetElementValue(MStructure.Value.StringValue, Value.ToString());
			if (OnTheFly != null)
				xElement.SetElementValue(MStructure.OnTheFly.StringValue, OnTheFly.ToString().ToLower());

			return xElement;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	[Serializable]
	public class CommandParameters : BindingList<CommandParameter>
	{
		/// <summary>
		/// Returns the first parameter with that id, or null if none matches.
		/// </summary>
		internal CommandParameter GetById(int p)
		{
			return this.FirstOrDefault(x => x.Id == p);
		}
	}
}
