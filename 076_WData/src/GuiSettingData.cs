/*
 * Holds one GUI setting as a GeneralConstats key with a string value. It can be built from an XML
 * element, from a name string or from the enum value, and ToXML writes it back in the shape the
 * XML constructor reads. Setting Value through the property raises PropertyChanged, while the XML
 * constructor assigns the field directly, so no event fires while loading.
 */
using System;
using System.Xml.Linq;
using Manager.Util;

namespace WData
{
	public class GuiSettingData : System.ComponentModel.INotifyPropertyChanged
	{
		public GuiSettingData(XElement xElt)
		{
			if (xElt != null)
			{
				// A missing "key" attribute throws NullReferenceException, and a name that is not
				// a GeneralConstats member makes Enum.Parse throw ArgumentException.
				SettingsParameterName = (GeneralConstats) Enum.Parse(typeof(GeneralConstats),
				                                                     xElt.Attribute("key").Value);
				value = xElt.Value;
			}
		}

		public GuiSettingData()
		{
		}

		public GuiSettingData(string settingsParameterName, string storedDataValue)
		{
			SettingsParameterName = (GeneralConstats) Enum.Parse(typeof(GeneralConstats), settingsParameterName);
			Value = storedDataValue;
		}

		public GuiSettingData(GeneralConstats settingsParameterName, string storedDataValue)
		{
			SettingsParameterName = settingsParameterName;
			Value = storedDataValue;
		}

		public GeneralConstats SettingsParameterName { get; set; }

		public string Dependency { get; set; }

		private string value;
		public String Value { get { return value; } set { this.value = value; OnPropertyChanged("Value"); } }

		/// <summary>
		/// The Value setter does not touch this flag; callers must set it themselves.
		/// </summary>
		private bool isModified = false;
		public bool IsModified { get { return isModified; }
			set { isModified = value; }
		}

		#region INotifyPropertyChanged

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
				
			}
		}
		#endregion

		internal XElement ToXML()
		{
			// The key is written as the enum name, which the XML constructor parses back.
			// WizardData's copy constructor relies on this round trip to duplicate settings, so
			// Dependency and IsModified are not carried over.
			return new XElement(MStructure.Wizard_GuiSetting.ToString(),
			                    new XAttribute("key", SettingsParameterName),
			                    Value);
		}
	}
}
