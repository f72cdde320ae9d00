using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Settings of one step of an autotest: how many times the instrument repeats it and the
    /// switch adapter channels it runs on.
    /// </summary>
    [Serializable]
    public class StepSettings
    {
        public int StepCount { get; set; } = 1;

        public List<int> SwitchChannels { get; set; } = new List<int>();
    }

    /// <summary>
    /// The steps of an autotest: header, the middle steps, footer.
    /// </summary>
    [Serializable]
    public class Steps : BindingList<IATStep>
    {
    }

    /// <summary>
    /// A step of an autotest, kept in its Step element:
    /// Index, N (name), Count, SwitchChannels (comma separated) and Commands.
    /// </summary>
    [Serializable]
    public abstract class Step : IATStep
    {
        protected IAutotestTreeListItem iAutotestItem;
        private string name;
        private int index;

        protected Step(bool allowDrag)
        {
            AllowDrag = allowDrag;
            Commands = new ATCommands(this);
            StepSettings = new StepSettings();
        }

        protected Step(IAutotestTreeListItem autotestItem, bool allowDrag) : this(allowDrag)
        {
            iAutotestItem = autotestItem;
        }

        /// <summary>
        /// Loads the step from its element and keeps the element, so ToXML writes back into it.
        /// </summary>
        protected Step(IAutotestTreeListItem autotestItem, XElement xElement) : this(autotestItem, true)
        {
            XML = xElement;
            LoadFromXml();
        }

        #region Properties

        public XElement XML { get; set; }

        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Index)));
            }
        }

        public ATCommands Commands { get; set; }

        public StepSettings StepSettings { get; private set; }

        public bool IsEmpty => Commands.Count == 0;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        public bool AllowDrag { get; set; }

        public IAutotestTreeListItem IAutotestItem => iAutotestItem;

        #endregion Properties

        #region Methods

        public void SetIAutotestItem(IAutotestTreeListItem _iAutotestTreeListItem)
        {
            iAutotestItem = _iAutotestTreeListItem;
        }

        /// <summary>
        /// Reads index, name, settings and commands from XML; missing elements keep the defaults.
        /// </summary>
        public void LoadFromXml()
        {
            if (int.TryParse((string)XML.Element(MStructure.StepIndex.StringValue), out var xIndex))
                Index = xIndex;
            Name = (string)XML.Element(MStructure.AT_Name.StringValue);
            LoadStepSettingsFromXml();
            if (XML.Element(MStructure.AT_Commands.StringValue) != null)
                Commands.AddRange(XML.Element(MStructure.AT_Commands.StringValue));
        }

        public void LoadStepSettingsFromXml()
        {
            StepSettings = new StepSettings();
            if (int.TryParse((string)XML.Element(MStructure.StepCount.StringValue), out var count))
                StepSettings.StepCount = count;
            var channels = (string)XML.Element(MStructure.SwitchChannels.StringValue);
            if (!string.IsNullOrEmpty(channels))
                StepSettings.SwitchChannels.AddRange(channels.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
        }

        public void CommitStepSettingsToXml()
        {
            XML = XML ?? new XElement(MStructure.AT_step.StringValue);
            XML.SetElementValue(MStructure.StepCount.StringValue, StepSettings.StepCount);
            XML.SetElementValue(MStructure.SwitchChannels.StringValue, string.Join(",", StepSettings.SwitchChannels));
        }

        /// <summary>
        /// Writes the step into XML (created when missing) and returns it; an existing Commands
        /// element is replaced, so saving twice does not duplicate it.
        /// </summary>
        public virtual XElement ToXML(int i)
        {
            CommitStepSettingsToXml();
            XML.SetElementValue(MStructure.StepIndex.StringValue, i);
            XML.SetElementValue(MStructure.AT_Name.StringValue, Name);

            XElement xCommands = new XElement(MStructure.AT_Commands.StringValue, "");
            for (int c = 0; c < Commands.Count; c++)
            {
                xCommands.Add(Commands[c].ToXML(c));
            }
            XElement temp = XML.Element(MStructure.AT_Commands.StringValue);
            if (temp != null)
                temp.ReplaceWith(xCommands);
            else
                XML.Add(xCommands);
            return XML;
        }

        /// <summary>
        /// The commands' code; each command's UBasicCode gets the command index as {0} and the
        /// step index as {1}. Autotest.ToXML puts it inside the step loop.
        /// </summary>
        public virtual string ToUBasicCode(int stepIndex)
        {
            StringBuilder sbBasic = new StringBuilder();
            for (int i = 0; i < Commands.Count; i++)
            {
                sbBasic.AppendLine(string.Format(Commands[i].UBasicCode, i, stepIndex));
            }
            return sbBasic.ToString();
        }

        public abstract IATStep DeepCopy();

        #endregion Methods

        #region INotifyPropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        #endregion INotifyPropertyChanged
    }
}
