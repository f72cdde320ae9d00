/*
 * Builds the child rows shown when a property-grid entry for one parameter is expanded, by
 * following a chain of dependent parameters in the same collection. GetProperties starts from the
 * parameter behind the expanded descriptor and keeps calling findChildPropertyParameter, wrapping
 * each child in a PropertyParameterDescriptor. It stops when no further child is found.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Manager.Util;
using InterLayer.Common.CommonSimpleNodes;
using System.Linq;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Core;
using InterLayer.Common;
using Manager.AppUtility;

namespace Manager.Database.StructureDefinition
{
    public class ExpandablePropertyParameterConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            PropertyDescriptorCollection propertyDescriptorCollection = new PropertyDescriptorCollection(null);

            PropertyParameter obj = ((PropertyParameterCollectionDescriptor)context.PropertyDescriptor).GetPropertyParameter();
            PropertyDescriptor item = context.PropertyDescriptor;
            try 
            {
                if (item != null && item is PropertyParameterCollectionDescriptor)
                {
                    // obj is reassigned to each child in turn, so rows appear in chain order; for
                    // example A whose value selects B, whose value selects C, yields rows B then
                    // C, and A itself gets no row.
                    while (obj != null )
                    {
                        obj = findChildPropertyParameter(obj, context);
                        if (obj != null)
                        {
                            PropertyParameterDescriptor prp = new PropertyParameterDescriptor(obj, attributes);
                            propertyDescriptorCollection.Add(prp);
                        }
                    }
                }
            }
            catch
            { 
                // A failure is logged, and the rows gathered so far are still returned.
                MLogger.WriteError("Error on Get Expandable Properties", true);
            }

            return propertyDescriptorCollection;
        }

        private PropertyParameter findChildPropertyParameter(PropertyParameter obj, ITypeDescriptorContext context)
        {
            PropertyParameter result = null;
            try
            {
                //získám hodnotu paraentu a dohledám jeho název
                SimpleNode sn = ((InterLayer.BaseClasses.BaseBuildingBlock<StructureParameter, SimpleNode, SimpleNodes>)obj.ParameterDefinition).Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).FirstOrDefault(x => x.KeyStringName.Equals(obj.Value.ToString()));

                // The value's node must point at a database parameter; that child is then picked
                // from context.Instance by definition Id, and a missing node or child gives null,
                // which ends the chain.
                if (sn != null && sn.DataParameterChildType == ParameterChildType.DataBaseParameter)
                    result  = (from PropertyParameter pp in (PropertyParameterCollection)context.Instance where pp.ParameterDefinition?.Id == sn.DataParameterChildsId select pp).FirstOrDefault();
            }
            catch
            {
                // A null Value makes the ToString call above throw, so it also ends here and
                // returns null.
                MLogger.WriteError("Error on find Child Property Parameter", true);
                result = null;
            }

            return result;
        }
    }
}
