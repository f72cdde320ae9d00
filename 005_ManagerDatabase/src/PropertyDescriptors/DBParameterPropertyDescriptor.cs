/*
 * Exposes one structure parameter as a property-grid property. The property name is the parameter
 * id, the label is its caption, and the value is read from the component's property list by
 * matching the parameter definition id. Writing and resetting do nothing. GetValue returns a
 * DateTime only after PropertyType has been read, because that getter is what sets isDate.
 */
using System.ComponentModel;
using System.Linq;
using InterLayer.DBParameters.DataSets.StructureParameters;
using ResourceDealer.Properties;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;

namespace Manager.Database.PropertyDescriptors
{
    class DBParameterPropertyDescriptor : PropertyDescriptor
    {
        private StructureParameter parameter;
        /// <summary>
        /// Set only as a side effect of reading PropertyType, and it is never cleared afterwards.
        /// </summary>
        private bool isDate;

        public DBParameterPropertyDescriptor(StructureParameter parameter)
            : base(parameter.Id.ToString(), null)
        {
            this.parameter = parameter;
        }

        public override string DisplayName
        {
            get
            {
                return parameter.Caption;
            }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }
        
        public override System.Type ComponentType
        {
            get
            {
                return typeof(string);
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override System.Type PropertyType
        {
            get
            {
                // Value type ids 1, 2 and 3 are shown as DateTime. Every other id, whether an
                // unknown id or an empty one, is shown as string.
                switch (parameter.ValueDataType.Id)
                {
                    case 1:
                    case 2:
                    case 3:
                        isDate = true;
                        return typeof(System.DateTime);
                    default:
                        return typeof(string);
                }
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
        public override bool IsBrowsable => true;        

        public override void SetValue(object component, object value)
        {
            //  not implemented
        }

        public override object GetValue(object component)
        {
            // The component must be an IStructureBaseObject, or the cast throws. item is null when
            // no property has this parameter's id.
            var item = ((IStructureBaseObject)component).Properties.FirstOrDefault(x => x.ParameterDefinition?.Id == parameter.Id);

            if (isDate)
            {
                var date = default(System.DateTime);
                // If parsing fails or there is no value, control falls through to the string path,
                // so a date column can still show raw text.
                if (MDateTime.TryParseSOLRERELDateTime(item?.Value?.ToString(), out date))
                {
                    return date;
                }
            }

            if (item != null)
            {
                // Returns null rather than an empty string when the matching property has no
                // value.
                return item?.Value?.ToString();
            }

            return string.Empty;
        }        
    }
}
