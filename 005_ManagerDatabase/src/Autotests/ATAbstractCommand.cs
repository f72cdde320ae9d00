using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Manager.AppUtility;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Base class for any kind of autotest command.
    /// </summary>
    [Serializable]
    public class ATAbstractCommand : IATCommand, INotifyPropertyChanged
    {
        #region properties

        /// <summary>
        /// Shared by reference between a command and its DeepCopy results; it is never cloned.
        /// </summary>
        private IATCommand commandDefinition;

        public int Index { get; set; }

        public int Id { get; set; }

        public string UBasicCode { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Caption { get; set; }

        public string Description { get; set; }

        public bool VisibleInDefinitions { get; set; }

        public bool AllowDrag { get; set; }

        public bool AllowCopyDelete { get; set; }

        public List<(int, int)> Regions { get; set; }

        public ATCommands Commands { get; set; }

        public IATStep ParentStep { get; set; }

        public CommandParameters Parameters { get; set; }

        public ATAbstractCommand() { }
        #endregion properties

        /// <summary>
        /// Gets the type of this command. Since abstract commands are not listed in the autotest definition and any autotest script
        /// step, an abstract command cannot have a command type.
        /// </summary>
        public IATCommand CommandDefinition
        {
            get
            {
                return commandDefinition;
            }
            protected set
            {
                commandDefinition = value;
            }
        }

        /// <summary>
        /// Returns additional details for this command. Details could be e.g. the number of useless APDUs in the Remove External Authenticate command.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<object> GetDetails()
        {
            return null;
        }

        /// <summary>
        /// Sets parameters with default values.
        /// </summary>
        public virtual void SetParameterValueWithDefaults()
        {
            // Set default values to empty parameters.
            foreach (CommandParameter par in Parameters)
            {
                // Overwrites every parameter, including ones already set; a null default leaves
                // Value null.
                par.Value = par.DefaultValue?.ToString();
            }
        }

        /// <summary>
        /// Parses the command parts stored in the given xml element.
        /// </summary>
        /// <param name="thiscommand">The command using this method.</param>
        /// <param name="xComm">The XCommand</param>
        protected virtual void parseXControl(IATCommand thiscommand, XElement xComm)
        {
            // The Index element must exist and hold an integer, otherwise this throws before any
            // parameter is read.
            Index = int.Parse(xComm.Element(MStructure.AT_Index.StringValue).Value);

            // Parameters must already be non-null; parsed entries it lacks are appended to it.
            foreach (XElement xParameter in xComm.Element(MStructure.AT_CommandParameters.StringValue).Elements(MStructure.AT_CommandParameter.StringValue))
            {
                int parameterId = int.Parse(xParameter.Attribute(MStructure.Id.StringValue).Value);
                CommandParameter cp = null;

                // Use the parameter from template command if it has already been defined. If not, create a copy from AutotestDataDisplay.CommandParameters
                if ((cp = Parameters.FirstOrDefault(x => x.Id == parameterId)) == null)
                {
                    cp = new CommandParameter(AutotestDataDisplay.CommandParameters.First(x => x.Id == parameterId));
                    Parameters.Add(cp);
                }

                // Without a Value element the parameter keeps the value it already had.
                if (xParameter.Element(MStructure.Value.StringValue) != null)
                {
                    cp.Value = xParameter.Element(MStructure.Value.StringValue).Value;
                }

                if (xParameter.Element(MStructure.OnTheFly.StringValue) != null)
                {
                    bool onTheFly = false;
                    // An OnTheFly text that is not a valid bool reads as false; with no OnTheFly
                    // element the flag stays unchanged.
                    if (!bool.TryParse(xParameter.Element(MStructure.OnTheFly.StringValue).Value, out onTheFly))
                    {
                        onTheFly = false;
                    }
                    cp.OnTheFly = onTheFly;
                }
            }
        }

        public virtual XElement ToXML(int index)
        {
            // The index argument is not used; only the type attribute is written, with no
            // parameters.
            return new XElement(MStructure.AT_Command.StringValue, new XAttribute(MStructure.AT_CommandType.StringValue, "abstract"));
        }

        /// <summary>
        /// Compatibility for cast classes
        /// </summary>
        /// <returns></returns>
        public virtual IATCommand DeepCopy()
        {
            // Copies only the fields below. Description, Regions, the flags, Commands and
            // ParentStep keep their defaults, and the copy always gets a non-null Parameters list,
            // empty when the source has none.
            var res = new ATAbstractCommand();
            res.Index = Index;
            res.Id = Id;
            res.Caption = Caption;
            res.CommandDefinition = CommandDefinition;
            res.Name = Name;
            res.UBasicCode = UBasicCode;
            res.Parameters = new CommandParameters();
            if (Parameters != null)
            {
                foreach (CommandParameter cp in Parameters)
                {
                    res.Parameters.Add(new CommandParameter(cp));
                }
            }
            return res;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Indicates whether a property belonging to this <see cref="ATAbstractCommand"/> has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">the PropertyChangedEventArgs</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion INotifyPropertyChanged
    }
}
