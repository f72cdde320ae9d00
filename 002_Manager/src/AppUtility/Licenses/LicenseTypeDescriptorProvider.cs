/*
 * Supplies a LicenseTypeDescriptor wrapped around the descriptor of the parent provider. The
 * parameterless constructor uses InstrumentLicense's registered provider as that parent.
 */
using System;
using System.ComponentModel;

namespace AppUtility.Licenses
{
    public class LicenseTypeDescriptorProvider : TypeDescriptionProvider
    {
        ICustomTypeDescriptor td;

        public LicenseTypeDescriptorProvider()
            : this(TypeDescriptor.GetProvider(typeof(InstrumentLicense)))
        { }

        public LicenseTypeDescriptorProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        /// <summary>
        /// The wrapper made on the first call is cached and returned on every later call, whatever
        /// objectType or instance is passed.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            if (this.td == null)
            {
                this.td = base.GetTypeDescriptor(objectType, instance);
                this.td = new LicenseTypeDescriptor(this.td);
            }
            return this.td;
        }
    }
}
