using System;
using System.Linq;
using DevExpress.XtraEditors;
using Manager.AppUtility;
using Manager.Database;
using Manager.Util;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// The combo of a structure parameter with a value list (the choice-type sibling of
    /// TextEditEx): its items are the parameter's values for the current region, as caption and
    /// key name pairs, and the stored value is selected.
    /// </summary>
    public class ComboBoxEditEx : ComboBoxEdit, IPropertyParameterControl
    {
        private PropertyParameter parameter;
        private Tuple<int, object, Type> oldParameter;
        public PropertyParameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public Tuple<int, object, Type> OldParameter => oldParameter;

        public ComboBoxEditEx() : base()
        {
        }

        /// <summary>
        /// p must not be null. A stored value is matched by key name first, then by caption.
        /// </summary>
        public ComboBoxEditEx(PropertyParameter p) : this()
        {
            this.BeginUpdate();
            this.Parameter = p;
            if (p.ParameterDefinition != null)
            {
                oldParameter = new Tuple<int, object, Type>(p.ParameterDefinition.Id, p.Value, typeof(ComboBoxEditEx));
                foreach (var node in p.ParameterDefinition.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard))
                {
                    this.Properties.Items.Add(new CaptionNamePair(node.Caption, node.KeyStringName));
                }
            }
            this.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.Tag = parameter.ParameterDefinition?.Id;
            if (parameter.Value != null)
            {
                var value = parameter.Value.ToString();
                this.SelectedItem = this.Properties.Items.OfType<CaptionNamePair>().FirstOrDefault(i => i.Name == value)
                    ?? this.Properties.Items.OfType<CaptionNamePair>().FirstOrDefault(i => i.Caption == value);
            }
            this.Width = 100;
            this.EndUpdate();
        }
    }
}
