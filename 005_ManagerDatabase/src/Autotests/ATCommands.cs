/*
 * Holds the ordered, bindable list of commands for one autotest step. It is filled either from
 * command XML elements or by deep-copying another list of commands. Commands can be looked up by
 * id, by exact runtime type, or as the first measurement command, and a result screen command can
 * be appended at the end.
 */
using Manager.AppUtility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCommands : BindingList<IATCommand>
    {
        /// <summary>
        /// Null when the parameterless constructor is used; only the step constructor sets it.
        /// </summary>
        public IATStep IStep { get; private set; }

        public ATCommands()
            : base()
        {
        }

        public ATCommands(IATStep istep)
            : base()
        {
            IStep = istep;
        }

        public IATCommand GetById(int id)
        {
            return this.FirstOrDefault(x => x.Id == id);
        }

        public IEnumerable<IATCommand> GetByCommandType(Type commandType)
        {
            // Compares exact runtime types, so instances of subclasses of commandType are not
            // returned.
            return this.Where(x => x.GetType() == commandType);
        }

        public ATCMeasurement GetMeasurementCommand()
        {
            IATCommand command = this.FirstOrDefault(x => x.GetType().Equals(typeof(ATCMeasurement)));
            return command as ATCMeasurement;
        }

        internal void AddRange(XElement xElement)
        {
            IATCommand iatcommand = null;
            foreach (XElement xel in xElement.Elements(MStructure.AT_Command.StringValue))
            {
                // The mask builds a command from each command element, and the back-reference is
                // then set so the command knows the list that owns it.
                iatcommand = new ATAbstractCommandMask(xel, this).ICommand;
                iatcommand.Commands = this;
                Add(iatcommand);
            }
        }

        internal void CopyRange(List<IATCommand> list)
        {
            foreach (IATCommand atc in list)
            {
                // Each entry is deep-copied, so later edits to this list's commands and their
                // parameters do not reach the source list.
                Add(atc.DeepCopy());
            }
        }

        /// <summary>
        /// Add screencommand at the end of an autotest sequence for desktop application.
        /// </summary>
        internal void AddScreenResultCommand()
        {
            // When the child region id is 2000 or 3000, the result screen command is created with
            // 16; any other region gets 12.
            if (new int[] { 2000, 3000 }.Contains(Manager.AppUtility.Constants.AutotestChildRegion.Id))
            {
                this.Add(new ATCResultScreenCommand(16, this));
            }
            else
            {
                this.Add(new ATCResultScreenCommand(12, this));
            }
        }
    }
}
