/*
 * Represents one autotest: an ordered Steps list with a HeaderStep, body steps and a FooterStep,
 * plus flags and shortcut codes. Name, Description and Image are not stored here but read from and
 * written to the first HeaderStep. ToXML serialises the header, a properties block, the body steps
 * and the footer, and builds the uBasic script from each step's code in the same pass. A new
 * autotest starts with an empty Steps list, so CreateInitialSteps must add the header and footer
 * before ToXML can succeed. DeepCopy rebuilds every step and repoints it at the new autotest.
 */
using Common;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [Serializable]
    [DebuggerDisplay("Autotest: [{Name}]")]
    public class Autotest : IAutotestTreeListItem, INotifyPropertyChanged, IDisposable
    {
        private bool _readonly;
        /// <summary>
        /// This event is raised on every Readonly assignment, even when the value is unchanged.
        /// </summary>
        public event EventHandler<ReadonlyEvents> ReadonlyChanged;

        public AutotestTemplate AutotestTemplate { get; private set; }

        public bool Readonly
        {
            get { return _readonly; }
            set
            {
                _readonly = value;
                // Notify everyone
                OnReadonlyChanged(new ReadonlyEvents(_readonly));
            }
        }

        private bool _UseSwitchAdapter;
        public bool UseSwitchAdapter
        {
            get { return _UseSwitchAdapter; }
            set
            {
                // Steps must be non-null when this is set, because the loop below runs over it.
                // The ?. only guards a step without a measurement command; that command's
                // Measurement is then used unchecked.
                _UseSwitchAdapter = value;
                //refresh all measurement channel settings to show them as readonly if switch adapter is used or not
                foreach (var item in this.Steps)
                {
                    item.Commands.GetMeasurementCommand()?.Measurement.RefreshAllValues(true);
                }
            }
        }

        private string _SwitchAdapterName = "";

        private bool instructedPerson;
        public bool InstructedPerson
        {
            get { return instructedPerson; }
            // PropertyChanged is raised only when the value actually changes.
            set { if (instructedPerson != value) { instructedPerson = value; OnPropertyChanged("InstructedPerson"); } }
        }

        private bool? _optimizer;
        /// <summary>
        /// A null value means the property is left out of the saved XML entirely.
        /// </summary>
        public bool? Optimizer
        {
            get { return _optimizer; }
            set { _optimizer = value; }
        }

        public string SwitchAdapterName
        {
            get { return _SwitchAdapterName; }
            set { _SwitchAdapterName = value; }
        }

        private void OnReadonlyChanged(ReadonlyEvents e)
        {
            if (ReadonlyChanged != null)
                ReadonlyChanged(Readonly, e);
        }

        #region ** IAutotestTreeListItem **
        public bool IsLoading { get; set; }
        public bool Modified { get; set; }
        public string Id { get; set; }
        public string ParentId { get; set; }
        public int Index { get; set; }
        public Steps Steps { get; set; }
        public string UBasicCode { get; set; }
        public bool IsShortcut { get; set; }
        private string shortCutCode = "";
        /// <summary>
        /// Every assignment raises PropertyChanged, even when the value is the same.
        /// </summary>
        public string ShortcutCode { get => shortCutCode; set { shortCutCode = value; OnPropertyChanged(nameof(ShortcutCode)); } }
        public string UniqueShortcutCode { get; set; }

        public string Name
        {
            // If several HeaderSteps exist, the first one in list order is used. With no Steps
            // list or no header, the name is an empty string.
            get
            {
                if (this.Steps != null)
                {
                    if (this.Steps.FirstOrDefault(x => x is HeaderStep) != null)
                        return this.Steps.FirstOrDefault(x => x is HeaderStep).Name;
                }
                return "";
            }
            set
            {
                if (this.Steps != null && this.Steps.FirstOrDefault(x => x is HeaderStep) != null)
                {
                    this.Steps.FirstOrDefault(x => x is HeaderStep).Name = value;
                }
                else
                {
                    // With no header the name is not stored, but PropertyChanged is still raised
                    // below.
                    MLogger.WriteError("Can not set Autotest header Name", true);
                }
                OnPropertyChanged(nameof(Name));
            }
        }
        public string Description
        {
            get
            {
                if (this.Steps != null)
                {
                    if (this.Steps.FirstOrDefault(x => x is HeaderStep) != null)
                        return (this.Steps.FirstOrDefault(x => x is HeaderStep) as HeaderStep).Description;
                }
                return "";
            }
            // Unlike Name, setting the description raises no PropertyChanged.
            set
            {
                if (this.Steps != null && this.Steps.FirstOrDefault(x => x is HeaderStep) != null)
                    (this.Steps.FirstOrDefault(x => x is HeaderStep) as HeaderStep).Description = value;
                else
                    MLogger.WriteError("Can not set Autotest header Description", true);
            }
        }
        public ImageName Image
        {
            get
            {
                if (this.Steps != null)
                {
                    if (this.Steps.FirstOrDefault(x => x is HeaderStep) != null)
                        return (this.Steps.FirstOrDefault(x => x is HeaderStep) as HeaderStep).Image;
                }
                return null;
            }
        }
        #endregion

        Autotest() : base()
        {
            // The private constructor leaves Steps null and stamps UniqueShortcutCode from the
            // current time. Because DeepCopy uses this constructor, every copy gets its own
            // UniqueShortcutCode.
            this.UniqueShortcutCode = MDateTime.GetHexFromTotalMiliseconds(DateTime.Now);
        }
        public Autotest(AutotestTemplate template, string parentid) : this()
        {
            // Steps starts empty and a new unique Id is generated; the header and footer come only
            // from CreateInitialSteps.
            Steps = new Steps();
            this.ParentId = parentid;
            this.Id = DatabaseUtils.GetUniqueKey();
            this.AutotestTemplate = template;
        }

        #region *** Functions ***
        public XElement ToXML()
        {
            System.Text.StringBuilder stepCode = new System.Text.StringBuilder();
            stepCode.AppendLine(AutotestDataDisplay.UBasicStartLines);
            XElement main = new XElement(MStructure.Autotest.StringValue,
                    new XAttribute(MStructure.Id.StringValue, Id));

            // The format version is written as the fixed value 2 in every saved autotest.
            main.SetElementValue(MStructure.AT_FormatVersion.StringValue, 2);

            try
            {
                int index = 0;
                var header = Steps.First(x => x is HeaderStep);
                main.Add(header.ToXML(index));

                stepCode.AppendLine(header.ToUBasicCode(index));

                XElement properties = new XElement(MStructure.AT_Properties.StringValue);
                var prop_ro = new XElement(MStructure.AT_Property.StringValue,
                                  new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_Readonly.StringValue),
                                  Readonly.ToString());
                properties.Add(prop_ro);
                var prop_sc = new XElement(MStructure.AT_Property.StringValue,
                                  new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_ShortcutCode.StringValue),
                                  ShortcutCode);
                properties.Add(prop_sc);

                var prop_usc = new XElement(MStructure.AT_Property.StringValue,
                   new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_UniqueShortcutCode.StringValue),
                   UniqueShortcutCode);
                properties.Add(prop_usc);
                var prop_sa = new XElement(MStructure.AT_Property.StringValue,
                             new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_SwitchAdapter.StringValue),
                             UseSwitchAdapter.ToString());
                properties.Add(prop_sa);

                var prop_instructedPerson = new XElement(MStructure.AT_Property.StringValue,
                            new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_InstructedPerson.StringValue),
                            InstructedPerson.ToString());
                properties.Add(prop_instructedPerson);

                if (Optimizer != null)
                {
                    var prop_optimizer = new XElement(MStructure.AT_Property.StringValue,
                                new XAttribute(MStructure.AT_Type.StringValue, MStructure.ATProp_Optimizer.StringValue),
                                Optimizer.Value.ToString());
                    properties.Add(prop_optimizer);
                }

                main.Add(properties);

                // All HeaderStep and FooterStep instances are excluded, so only body steps are
                // numbered here, in list order.
                IEnumerable<IATStep> steps = Steps.Where(y => !(y is HeaderStep) && !(y is FooterStep));
                var xSteps = new XElement(MStructure.AT_Steps.StringValue, "");
                index = 0;

                foreach (IATStep step in steps)
                {
                    xSteps.Add(step.ToXML(index));
                    // Each body step's code is wrapped in a loop: the start line is formatted with
                    // the step index and its StepCount, and "next i" followed by "i = 1" closes
                    // it. For example, three body steps get indices 0, 1 and 2.
                    stepCode.AppendLine(string.Format(AutotestDataDisplay.UBasicStartStep, index, step.StepSettings.StepCount));
                    stepCode.AppendLine(step.ToUBasicCode(index));
                    stepCode.AppendLine("next i\r\ni = 1");
                    index++;
                }

                // The footer is written with index 0, the same index the header used.
                index = 0;
                main.Add(xSteps);

                var footer = Steps.First(x => x is FooterStep);
                main.Add(footer.ToXML(index));

                stepCode.AppendLine(footer.ToUBasicCode(index));

                // The quit label and end are placed after the footer code. The manual_proceed
                // subroutine follows them, so it runs only when jumped to.
                stepCode.AppendLine(
@":quit
end
");
                // The subroutine reads a proceed decision. Depending on the value it sets s, jumps
                // to the AT_Footer label, or sets i, and then returns.
                stepCode.AppendLine(
@":manual_proceed
a = get_proceed_decision_st
    select a
        case 0; s = 0 
        case 1; s = 1 
        case 2; goto ""AT_Footer""
        case 3; i = 1000
    end_select
return
");
                // The whole generated script is stored as a single element after the footer.
                main.Add(new XElement(MStructure.AT_uBasicCode.StringValue, stepCode.ToString()));
            }
            catch (Exception x)
            {
                throw new Exception("Error on converting satep to XML", x);
            }
            return main;
        }
        public IAutotestTreeListItem DeepCopy(bool createNewUniqueId = false)
        {
            // Only the properties assigned below are carried over. The others keep the values of
            // the private constructor.
            Autotest at = new Autotest();
            at.ParentId = this.ParentId;
            at.AutotestTemplate = this.AutotestTemplate;
            at.Id = this.Id;
            at.ShortcutCode = this.ShortcutCode;
            at.IsShortcut = this.IsShortcut;
            if (createNewUniqueId)
            {
                // With createNewUniqueId false, the copy keeps the same Id as the original.
                at.Id = DatabaseUtils.GetUniqueKey();
            }
            at.Steps = new Steps();
            foreach (var item in this.Steps)
            {
                IATStep newstep = item.DeepCopy();
                // Each copied step is pointed at the new autotest so it does not refer back to the
                // original.
                newstep.SetIAutotestItem(at);
                at.Steps.Add(newstep);
            }
            // This must come after Steps is assigned, because the setter loops over the copied
            // steps and would throw on a null list.
            at.UseSwitchAdapter = UseSwitchAdapter;
            at.InstructedPerson = InstructedPerson;
            return at;
        }
        public void SetAutotestTemplate(AutotestTemplate autotestTemplate)
        {
            this.AutotestTemplate = autotestTemplate;
        }
        #endregion

        #region  *** Property ***
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            // Only the template is disposed; the steps are left untouched.
            AutotestTemplate?.Dispose();
        }
        #endregion /IDisposable Support
        public class ReadonlyEvents : EventArgs
        {
            public bool Readonly { get; set; }
            public ReadonlyEvents(bool readonlyAttribute)
            {
                this.Readonly = readonlyAttribute;
            }
        }



        /// <summary>
        /// The header is saved with index 0 and the footer with index 1. Calling this twice adds a
        /// second header and footer, and Name and ToXML then use only the first of each.
        /// </summary>
        public void CreateInitialSteps()
        {
            var header = new HeaderStep(this, false);
            header.XML = header.ToXML(0);
            this.Steps.Add(header);

            var footer = new FooterStep(this, false);
            // The screen result command is added before the footer's XML is generated, so the
            // stored XML includes it.
            footer.Commands.AddScreenResultCommand();
            footer.XML = footer.ToXML(1);
            this.Steps.Add(footer);
        }
    }
}
