/*
 * A text editor bound to a PropertyParameter that shows the parameter's value as text and keeps a
 * snapshot of its starting state.
 */
using System;
using DevExpress.XtraEditors;
using InterLayer.Core;
using Manager.Database;

namespace Manager.ExtendedControls
{
    public class TextEditEx : TextEdit, IPropertyParameterControl
    {
        private PropertyParameter parameter;
        /// <summary>
        /// Holds the definition id, the value at construction and typeof(TextEditEx); it stays null
        /// when the definition is null or the parameterless constructor is used.
        /// </summary>
        private Tuple<int, object, Type> oldParameter;
        public PropertyParameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public Tuple<int, object, Type> OldParameter => oldParameter;

        public TextEditEx():base()
        {
        }

        public TextEditEx(PropertyParameter p) : this()
        {
            this.BeginUpdate();
            this.Parameter = p;
            if (p.ParameterDefinition != null)
            {
                oldParameter = new Tuple<int, object, Type>(p.ParameterDefinition.Id, p.Value, typeof(TextEditEx));
            }
            // Tag gets the definition id, or null when there is no definition.
            this.Tag = parameter.ParameterDefinition?.Id;
            // A null value leaves EditValue untouched rather than setting it to text.
            if (parameter.Value != null)
            {
                this.EditValue = (parameter.Value)?.ToString();
            }
            this.Width = 100;
            this.EndUpdate();
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
        }
    }
}
