/*
 * Wraps measurement, structure and profile parameters, looked up by id in IntLayer, into bindable
 * objects that a property grid can show as rows. A GlobalParameter is built from an XML element or
 * from a type and id, and setGlobalParameters copies caption, choices, data type, regions and
 * visibility from the looked-up entity and fills an empty value with a regional default.
 * GlobalParameterCollection runs GetByRegion to mark which parameters belong to a region, then its
 * GetProperties returns one GlobalParameterDescriptor per visible parameter. Each descriptor turns
 * the stored key into a display value and writes edits back into GlobalParameter.Value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.DBParameters.DataSets.StructureParameters;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Parameter;
using Manager.Util;

namespace Manager.AppUtility
{
    public class GlobalParameter : INotifyPropertyChanged
    {
        private int id;
        private bool visible;
        /// <summary>
        /// Starts true so a parameter is shown until GetByRegion has been run for a region.
        /// </summary>
        private bool visibleInCurrentRegion = true;
        private bool editable;
        private bool allowCustomValues;
        /// <summary>
        /// Created here so setGlobalParameters can AddRange into it without a null check. Each
        /// constructor calls setGlobalParameters at most once, so the choices are added once.
        /// </summary>
        private SimpleNodes values = new SimpleNodes();
        private string _name;
        /// <summary>
        /// Holds the stored key (from XML or a SimpleNode's KeyStringName), not the caption.
        /// GlobalParameterDescriptor.GetValue maps it to a caption for display.
        /// </summary>
        private object _value;
        private GlobalParameterType type;
        private int valueType;

        public int Id { get => id; set => id = value; }
        public bool Visible { get => visible; set => visible = value; }
        public bool VisibleInCurrentRegion { get => visibleInCurrentRegion; set => visibleInCurrentRegion = value; }
        public bool Editable { get => editable; set => editable = value; }
        public bool AllowCustomValues { get => allowCustomValues; set => allowCustomValues = value; }
        public SimpleNodes Values { get => values; set => values = value; }
        public string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the new value equals the old one.
        /// </summary>
        public object Value { get => _value; set { _value = value; OnPropertyChanged("Value"); } }
        public GlobalParameterType Type { get => type; set => type = value; }
        public int ValueType { get => valueType; set => valueType = value; }
        /// <summary>
        /// Stays null unless setGlobalParameters found the entity. GetByRegion treats null as
        /// hidden in every region.
        /// </summary>
        public SimpleRegions InRegions { get; set; }

        /// <summary>
        /// Needs an Id attribute, a Type element naming a GlobalParameterType member, and a Value
        /// element. A parse failure on any of these throws out of the constructor, because they run
        /// outside the try. If the lookup throws, the error is logged and the element is removed
        /// from its parent tree. The object is still built, with id, type and value but no name or
        /// choices.
        /// </summary>
        public GlobalParameter(XElement x)
        {
            id = int.Parse(x.Attribute("Id").Value);
            type = (GlobalParameterType)Enum.Parse(typeof(GlobalParameterType), x.Element("Type").Value);
            // Set before the lookup, so a non-empty stored value keeps setGlobalParameters from
            // replacing it with a default.
            Value = x.Element("Value").Value;

            try
            {
                setGlobalParameters(type, id);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not find parameter id   -->" + id, ex, true);
                x.Remove();
            }
        }
        /// <summary>
        /// Looks up the entity in the IntLayer collection that matches the type. If the id is not
        /// found, nothing changes: Visible and Editable stay false, so the parameter never reaches
        /// the grid. Limit, Result and other types match no case and are left untouched. Exceptions
        /// are rethrown to the constructor.
        /// </summary>
        private void setGlobalParameters(GlobalParameterType type, int id)
        {
            try
            {
                switch (type)
                {
                    case GlobalParameterType.MeasurementParameter:
                        {
                            MeasurementParameter mp = IntLayer.MeasurementParameters.GetById(id);
                            if (mp != null)
                            {
                                // Visible only when the entity allows it in settings and its
                                // regions do not contain master region -1000. The same rule sets
                                // Editable on the next line.
                                visible = mp.PcVisibleInSettings && !mp.InRegions.ContainsMasterRegion(-1000);
                                editable = mp.PcEditableInSettings && !mp.InRegions.ContainsMasterRegion(-1000);

                                _name = mp.Caption;
                                values.AddRange(mp.Values);
                                valueType = mp.ValueDataType.Id;

                                InRegions = mp.InRegions;
                                // Falls back to a default only when the value is null or prints as
                                // empty. For example, an XML Value of "" takes the first default
                                // of the current region.
                                if (String.IsNullOrEmpty(Value?.ToString()))
                                {
                                    // Defaults are filtered by Constants.CurrentRegion and the
                                    // negation of Constants.Nadstandard. FirstOrDefault means no
                                    // matching default leaves Value empty.
                                    SimpleNode sn = mp.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).FirstOrDefault();
                                    if (sn != null)
                                    {
                                        Value = sn.KeyStringName;
                                    }
                                }
                            }
                            break;
                        }
                    case GlobalParameterType.StructureParameter:
                        {
                            StructureParameter sp = IntLayer.StructureParameters.GetById(id);
                            if (sp != null)
                            {
                                visible = sp.PcVisibleInSettings && !sp.InRegions.ContainsMasterRegion(-1000);
                                editable = sp.PcEditableInSettings && !sp.InRegions.ContainsMasterRegion(-1000);

                                _name = sp.Caption;
                                values.AddRange(sp.Values);
                                valueType = sp.ValueDataType.Id;

                                InRegions = sp.InRegions;
                                if (String.IsNullOrEmpty(Value?.ToString()))
                                {
                                    SimpleNode sn = sp.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).FirstOrDefault();
                                    if (sn != null)
                                    {
                                        Value = sn.KeyStringName;
                                    }
                                }
                            }
                            break;
                        }
                    case GlobalParameterType.ProfilGlobalParameter:
                        {
                            ProfileParameter pp = IntLayer.ProfileParameters.GetById(id);
                            if (pp != null)
                            {
                                visible = pp.PcVisibleInSettings && !pp.InRegions.ContainsMasterRegion(-1000);
                                editable = pp.PcEditableInSettings && !pp.InRegions.ContainsMasterRegion(-1000);

                                _name = pp.Caption;
                                values.AddRange(pp.Values);
                                valueType = pp.ValueDataType.Id;

                                InRegions = pp.InRegions;
                                if (String.IsNullOrEmpty(Value?.ToString()))
                                {
                                    SimpleNode sn = pp.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).FirstOrDefault();
                                    if (sn != null)
                                    {
                                        Value = sn.KeyStringName;
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Passes the failure on, so the XML constructor can log it and remove the element,
                // while the type-and-id constructor lets it reach its caller.
                throw ex;
            }
        }

        /// <summary>
        /// Leaves every field at its default: Visible false, VisibleInCurrentRegion true, InRegions
        /// null. Such a parameter stays out of GetProperties until Visible is set.
        /// </summary>
        public GlobalParameter()
        {
        }

        /// <summary>
        /// Unlike the XML constructor, a lookup failure here propagates to the caller.
        /// </summary>
        public GlobalParameter(GlobalParameterType globalParameterType, int ID)
        {
            type = globalParameterType;
            id = ID;
            setGlobalParameters(type, ID);
        }

        /// <summary>
        /// Dereferences the GetById result directly, so an unknown id throws. That exception is
        /// caught and logged, and the method returns "". A type with no case also falls through to
        /// "".
        /// </summary>
        public static string GetGlobalParameterCaption(GlobalParameterType type, int id)
        {
            try
            {
                switch (type)
                {
                    case GlobalParameterType.MeasurementParameter:
                        return IntLayer.MeasurementParameters.GetById(id).Caption;
                    case GlobalParameterType.StructureParameter:
                        return IntLayer.StructureParameters.GetById(id).Caption;
                    case GlobalParameterType.ProfilGlobalParameter:
                        return IntLayer.ProfileParameters.GetById(id).Caption;
                }
            }
            catch
            {
                MLogger.WriteError("Can not find parameter id-->" + id, true);
            }
            return "";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// BindingList raises list-change notifications. ICustomTypeDescriptor replaces the
    /// collection's own reflected properties with one property per visible parameter.
    /// </summary>
    public class GlobalParameterCollection : BindingList<GlobalParameter>, ICustomTypeDescriptor
    {
        /// <summary>
        /// Matches on Id alone, ignoring Type, so the first parameter with that id wins even if
        /// another type shares it. Returns null when none matches.
        /// </summary>
        public GlobalParameter GetPropertyParameter(int id)
        {
            return this.FirstOrDefault(p => p.Id == id);
        }

        #region ICustomTypeDescriptor
        /// <summary>
        /// These members delegate to TypeDescriptor with noCustomTypeDesc set to true. That returns
        /// the ordinary reflected metadata and avoids calling back into this descriptor.
        /// </summary>
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        /// <summary>
        /// This is the overload a property grid asks for. It builds a new collection on each call,
        /// in list order, and skips null entries and any parameter hidden by Visible or
        /// VisibleInCurrentRegion. The constructor of each descriptor looks up the entity again.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] != null && this[i].Visible && this[i].VisibleInCurrentRegion)
                {
                    var thisPropDescr = new GlobalParameterDescriptor(this[i], attributes);
                    pdc.Add(thisPropDescr);
                }
            }
            return pdc;
        }
        /// <summary>
        /// Unlike the overload above, this one returns the collection's reflected properties, not
        /// the parameter rows.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Returns the collection itself. Each descriptor ignores the component argument and works
        /// on the GlobalParameter it captured.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Returns nothing; it only sets VisibleInCurrentRegion on each parameter. The flag is true
        /// only when InRegions contains the given region. Run it before GetProperties so the grid
        /// reflects the region.
        /// </summary>
        public void GetByRegion(SimpleRegion dataBaseRegion)
        {
            foreach (GlobalParameter param in this)
            {
                if (param.InRegions != null)
                {
                    if (param.InRegions.ContainsRegion(dataBaseRegion))
                    {
                        param.VisibleInCurrentRegion = true;
                    }
                    else
                    {
                        param.VisibleInCurrentRegion = false;
                    }
                }
                else
                {
                    param.VisibleInCurrentRegion = false;
                }
            }
        }

        /// <summary>
        /// Fills only values that are null or equal to "". A whitespace value, or a value that is
        /// not a string, is left alone. The first regional default is used, and the Count check
        /// guards the [0] index. A failure is logged per parameter and the loop goes on to the next
        /// one.
        /// </summary>
        public void SetDefaultValues()
        {
            foreach (GlobalParameter gp in this)
            {
                try
                {
                    if (gp.Value == null || gp.Value.Equals(""))
                    {
                        switch (gp.Type)
                        {
                            case GlobalParameterType.MeasurementParameter:
                                {
                                    // The ?. turns an unknown id into a null sns, which skips the
                                    // assignment instead of throwing.
                                    SimpleNodes sns = IntLayer.MeasurementParameters.GetById(gp.Id)?.DefaultValues;
                                    if (sns != null && sns.Count() != 0 && sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count != 0)
                                    {
                                        gp.Value = sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard)[0].KeyStringName;
                                    }
                                    break;
                                }
                            case GlobalParameterType.StructureParameter:
                                {
                                    SimpleNodes sns = IntLayer.StructureParameters.GetById(gp.Id)?.DefaultValues;
                                    if (sns != null && sns.Count() != 0 && sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count != 0)
                                    {
                                        gp.Value = sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard)[0].KeyStringName;
                                    }
                                    break;
                                }
                            case GlobalParameterType.ProfilGlobalParameter:
                                {
                                    SimpleNodes sns = IntLayer.ProfileParameters.GetById(gp.Id)?.DefaultValues;
                                    if (sns != null && sns.Count() != 0 && sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count != 0)
                                    {
                                        gp.Value = sns.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard)[0].KeyStringName;
                                    }
                                    break;
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Can not set global parameter value", ex, true);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Describes one grid row. Its Name is the parameter Id as a string, and it holds both the
    /// GlobalParameter and the entity looked up for it.
    /// </summary>
    public class GlobalParameterDescriptor : PropertyDescriptor
    {
        public GlobalParameter m_Property;
        public BaseCoreEntity parameter;
        /// <summary>
        /// Stays -1 for Limit, Result and other types, which sends GetValue to its default branch.
        /// </summary>
        int dataTypeId = -1;

        public GlobalParameterDescriptor(GlobalParameter myProperty, Attribute[] attributes)
            : base(myProperty.Id.ToString(), attributes)
        {
            m_Property = myProperty;

            // The looked-up entity is used without a null check, so the id must exist for the
            // three lookup types.
            switch (myProperty.Type)
            {
                case GlobalParameterType.MeasurementParameter:
                    {
                        MeasurementParameter mp = IntLayer.MeasurementParameters.GetById(myProperty.Id);
                        dataTypeId = mp.ValueDataType.Id;
                        parameter = mp;
                        break;
                    }
                case GlobalParameterType.StructureParameter:
                    {
                        StructureParameter sp = IntLayer.StructureParameters.GetById(myProperty.Id);
                        dataTypeId = sp.ValueDataType.Id;
                        parameter = sp;
                        break;
                    }
                case GlobalParameterType.ProfilGlobalParameter:
                    {
                        ProfileParameter pp = IntLayer.ProfileParameters.GetById(myProperty.Id);
                        dataTypeId = pp.ValueDataType.Id;
                        parameter = pp;
                        break;
                    }
                case GlobalParameterType.Limit:
                    break;
                case GlobalParameterType.Result:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returning false means the grid offers no reset, even though ResetValue is implemented.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(GlobalParameter);
            }
        }

        /// <summary>
        /// Returns null when Value is null or a parse fails. Data type ids 1 to 3 go through
        /// MDateTime.TryParseSOLRERELDateTime and yield a DateTime. Id 6 is parsed as a double with
        /// invariant Number style, so "1,234.5" gives 1234.5. Any other id returns the caption of
        /// the matching choice, or the raw value when no choice matches. Exceptions are logged and
        /// give null.
        /// </summary>
        public override object GetValue(object component)
        {
            object returnValue = null;
            try
            {
                if (m_Property.Value != null)
                {
                    switch (dataTypeId)
                    {
                        case 1:
                        case 2:
                        case 3:
                            DateTime dt = new DateTime();
                            if (MDateTime.TryParseSOLRERELDateTime((m_Property.Value).ToString(), out dt))
                                returnValue = dt;
                            break;
                        case 6:
                            double d = 0;
                            if (double.TryParse((m_Property.Value).ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out d))
                                returnValue = d;
                            break;
                        default:
                            // Compares each choice's KeyStringName with the stored object using
                            // Equals. A value whose type differs from the key's finds no match and
                            // is returned raw.
                            SimpleNode sn = m_Property.Values.FirstOrDefault(x => x.KeyStringName.Equals(m_Property.Value));
                            if (sn != null)
                            {
                                returnValue = sn.Caption;
                            }
                            else
                            {
                                returnValue = m_Property.Value;
                            }
                            break;
                    }
                }
            }
            catch
            {
                MLogger.WriteError("Can not parse global parameter", true);
            }
            return returnValue;
        }

        public override string Description
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// The enum name, such as "StructureParameter", so the grid groups rows by parameter kind.
        /// </summary>
        public override string Category
        {
            get
            {
                return m_Property.Type.ToString();
            }
        }

        public override string DisplayName
        {
            get
            {
                return m_Property.Name;
            }
        }

        /// <summary>
        /// Follows Editable, which setGlobalParameters only sets to true when the entity allows
        /// editing and is not in master region -1000.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return !m_Property.Editable;
            }
        }

        /// <summary>
        /// Uses the same test as the filter in GetProperties.
        /// </summary>
        public override bool IsBrowsable
        {
            get
            {
                return m_Property.Visible && m_Property.VisibleInCurrentRegion;
            }
        }

        /// <summary>
        /// A null value counts as empty, so a later SetDefaultValues call refills it with the
        /// regional default.
        /// </summary>
        public override void ResetValue(object component)
        {
            m_Property.Value = null;
        }

        /// <summary>
        /// Returning false means the grid never marks the value as changed from its default.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// A SimpleNode is stored as its KeyStringName, so Value keeps keys, not captions. Any
        /// other value is stored as given, for example a DateTime from the grid, which GetValue
        /// later parses again through ToString. The component argument is ignored.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (value is SimpleNode)
            {
                m_Property.Value = ((value as SimpleNode).KeyStringName);
            }
            else
            {
                m_Property.Value = value;
            }
        }

        /// <summary>
        /// Reports string as the row's type, while GetValue may return a DateTime or a double for
        /// some data types.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return typeof(string);
            }
        }
    }
}
