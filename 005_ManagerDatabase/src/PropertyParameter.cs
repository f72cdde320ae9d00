/*
 * Wraps one structure parameter definition together with its current value and XML element so that
 * a property grid can show and edit it. Setting Value raises PropertyChanged, which lets a
 * containing binding list notice the edit. Attributes builds caption/name pairs from the
 * definition's region-filtered values on first read and caches them. ValueCaption looks up the
 * caption whose name equals the current value, and otherwise formats the value by the definition's
 * data type. Dispose releases the file-selection object and the cached attributes and drops the
 * definition and element, after which Key, Values and Attributes yield null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Common.CommonSimpleNodes;
using Manager.Database.GUIDataHelper;
using InterLayer.Core;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Database.StructureDefinition;
using Manager.Util;

namespace Manager.Database
{
    [TypeConverter(typeof(ExpandablePropertyParameterConverter))]
    public class PropertyParameter: INotifyPropertyChanged, IReferencedParameter, IDisposable
    {
        /// <summary>
        /// Backing field for Value; in the code shown, the Value setter is the only path that
        /// raises a change notification.
        /// </summary>
        private object value;
        private SelectionFromFileAttributesObject selectionFromFileObject;
        /// <summary>
        /// Built on the first read of Attributes and reset to null by Dispose; it is not rebuilt
        /// when ParameterDefinition is reassigned.
        /// </summary>
        private CaptionNamePairCollection attributes;

        public StructureParameter ParameterDefinition { get; set; }

        public XElement XMLElement { get; set; }

        /// <summary>
        /// The key string of the parameter's definition (its name when it has no key).
        /// </summary>
        public string Key => ParameterDefinition?.KeyStringName;
        
        public object Value
        {
            get { return this.value; }
            set {
                // The notification fires on every assignment, even when the new value equals the
                // old one.
                this.value = value;
                OnPropertyChanged("Value"); 
            }
        }
        /// <summary>
        /// Gets the values of this parameter's definition.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ReadOnly(true)]
        public SimpleNodes Values
        {
            get
            {
                if (ParameterDefinition != null)
                    return ParameterDefinition.Values;
                else
                    return null;
            }
        }

        /// <summary>
        /// Without a definition, the ?. yields null instead of a bool, and the == true comparison
        /// turns that into false.
        /// </summary>
        public bool HasReference => Values?.Any(cn => cn.DataParameterChildType == ParameterChildType.DataBaseParameter) == true;

        public SelectionFromFileAttributesObject SelectionFromFileObject
        {
            get {
                return selectionFromFileObject;
            }
            set {
                selectionFromFileObject = value;
            }
        }

        public CaptionNamePairCollection Attributes
        {
            get
            {
                if (this.ParameterDefinition != null)
                {
                    if (attributes == null)
                    {
                        attributes = new CaptionNamePairCollection();
                        // Only values for the current region are taken; the second argument is the
                        // negated Nadstandard flag.
                        foreach (SimpleNode sn in ParameterDefinition.Values.GetByRegion(Manager.AppUtility.Constants.CurrentRegion, !Manager.AppUtility.Constants.Nadstandard))
                        {
                            // The caption is rendered for the current culture and paired with the
                            // value's key string, which is what ValueCaption later compares
                            // against Value.
                            attributes.Add(new CaptionNamePair( new StoredValue(sn.Caption).ToString(CultureInfo.CurrentCulture, false), sn.KeyStringName));
                        }
                    }
                    return attributes;
                }
                else
                    return null;
            }
        }

        private bool visible = true;
        public Boolean Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Leeres ToString() Overload
        /// </summary>
        /// <returns>value.ToString()</returns>
        public override string ToString()
        {
            // A null Value gives an empty string rather than null.
            return Value?.ToString() ?? "";
        }

        #region Interface
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Specifies the category of this parameter. Default is general
        /// </summary>
        public String Category { get; set; }

        #endregion

        public string ValueCaption
        {
            get
            {
                if (this.Attributes?.Count > 0)
                {
                    // string.Equals(object) returns false for any non-string argument, so an int 5
                    // never matches a name "5" and the code falls through to formatting.
                    var sn = this.Attributes.FirstOrDefault(attr => attr.Name.Equals(Value));
                    if (sn != null)
                        return sn.Caption;
                }

                // This fallback reads the definition's data type and therefore needs
                // ParameterDefinition to be set.
                return DatasourceHelper.ValueToString(Value, this.ParameterDefinition.ValueDataType);
            }
        }

        public void Dispose()
        {
            // Owned helpers are disposed and their references are cleared, so a later Attributes
            // read rebuilds the cache if a definition is set again.
            this.SelectionFromFileObject?.Dispose();
            this.SelectionFromFileObject = null;

            this.attributes?.Dispose();
            this.attributes = null;
            this.XMLElement = null;
            this.ParameterDefinition = null;
        }
    }

    /// <summary>
    /// Differs from PropertyParameter only by carrying a Parent parameter reference.
    /// </summary>
    public class VirtualPropertyParameter : PropertyParameter
    {
        public PropertyParameter Parent { get; set; }
    }
}
