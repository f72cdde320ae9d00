/*
 * Exposes each entry of a PropertyParameterCollection to a property grid as its own property,
 * addressed by its position in the collection. The descriptor keeps the collection and an index
 * and reads every answer from the entry at that index. These answers are the caption, description,
 * category, type and current value. GetValue also shows one level of dependent parameter next to
 * the entry's own caption. The converter side adds nothing beyond the standard expandable
 * behaviour.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms.Design;

using Manager.Database.StructureHelper;
using Manager.Database;
using static InterLayer.InterLayer;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Common.CommonSimpleNodes;
using Manager.AppUtility;
using Manager.Util;
using InterLayer.Core;
using InterLayer.Common;

namespace Manager.Database.StructureDefinition
{
    /// <summary>
    /// Both overrides defer to the base class, so this converter behaves exactly like
    /// ExpandableObjectConverter.
    /// </summary>
    public class PropertyParameterCollectionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
          CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override string ToString()
        {
            return base.ToString();
        }

        
    }

    /// <summary>
    /// The descriptor holds no value of its own; every read and write goes to collection[index], so
    /// the index must stay valid for the collection's lifetime.
    /// </summary>
    public class PropertyParameterCollectionDescriptor : PropertyDescriptor
    {
        private PropertyParameterCollection collection = null;
        private bool _isReadOnly;
        private int index = -1;

        public PropertyParameterCollection Collection
        {
            get { return collection;}
        }
        public int Index
        {
            get { return index; }
        }
        /// <summary>
        /// The property name is "#" plus the index, for example "#3" for index 3, which matches
        /// what Name returns.
        /// </summary>
        public PropertyParameterCollectionDescriptor(PropertyParameterCollection coll, int idx) :
                                            base("#" + idx.ToString(), null)
        {
            collection = coll;
            index = idx;
        }

        public override AttributeCollection Attributes
        {
            get { return new AttributeCollection(null); }
        }
                        
        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get { return collection.GetType(); }
        }
        public override string DisplayName
        {
            get
            {
                // A null entry is reported as ArgumentNullException rather than returning an empty
                // caption.
                PropertyParameter p = collection[index];
                if (p == null)
                    throw new ArgumentNullException();

				return p.ParameterDefinition.Caption;
            }
        }

        public override string Description
        {
            get
            {
                PropertyParameter p = collection[index];
                if (p == null)
                    throw new ArgumentNullException();

				return p.ParameterDefinition.Description;
            }
        }

        /// <summary>
        /// When the entry has a value, it is matched by key name against all nodes of its
        /// definition, with no region filter. If that node points at a database parameter with a
        /// value, both captions are joined. For example, "Copper" and "3 mm" become "Copper; 3 mm".
        /// </summary>
        public override object GetValue(object component)
        {
            try
            {
                PropertyParameter csc = null;

                PropertyParameter _val = GetPropertyParameter();
                if(_val.Value != null)
                {
                    SimpleNode sn = ((InterLayer.BaseClasses.BaseBuildingBlock<StructureParameter, SimpleNode, SimpleNodes>)_val.ParameterDefinition).Values.FirstOrDefault(x => x.KeyStringName.Equals(_val.Value.ToString()));

                    if (sn != null && sn.DataParameterChildType == ParameterChildType.DataBaseParameter)
                        csc = Collection.FirstOrDefault(pp => pp.ParameterDefinition?.Id == sn.DataParameterChildsId);

                    if (csc != null && csc.Value != null)
                        return collection[index].ValueCaption + "; " + csc.ValueCaption;
                }
                // Without a child value, the raw Value object is returned, not its caption.
                return collection[index].Value;
            }
            catch(Exception ex)
            {
                // Errors are logged and null is shown instead of throwing into the grid.
                MLogger.WriteError("ProperyParameterCollection descriptor error", ex, true);
                return null;
            }
        }

        public override bool IsReadOnly
        {
            get { return this._isReadOnly; }
        }

        public override string Name
        {
            get { return "#" + index.ToString(); }

        }

        /// <summary>
        /// This is the runtime type of the parameter object itself, not of its Value.
        /// </summary>
        public override Type PropertyType
        {
            get { return collection[index].GetType(); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
           // The component argument is ignored; the new value is written straight into the
           // collection entry.
           collection[index].Value = value;
        }

        public override string Category
        {
            // A null category is mapped to an empty string.
            get { return collection[index].Category == null ? "" : collection[index].Category; }
        }

        public override string ToString()
        {
            if (collection[index].Value != null)
                return collection[index].Value.ToString();
            return "";
        }

        public PropertyParameter GetPropertyParameter()
        {
            return Collection[index];
        }

    }
}
