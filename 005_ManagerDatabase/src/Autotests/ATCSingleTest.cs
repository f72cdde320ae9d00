/*
 * Provides the base autotest command for a single test. The parameterless constructor creates an
 * empty region list and sets the drag flags. The definition constructor copies a definition's
 * identity and code, and it adds a new CommandParameter for each detail item. GetDetails returns
 * null, so commands built from an ATCSingleTest definition start with no parameters.
 */
using Manager.AppUtility;
using Manager.Database.Autotests;
using Manager.Database.DataSets;
using Manager.Util;
using ResourceDealer;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Manager.Database.Autotests
{
    [Serializable]
    public class ATCSingleTest : ATAbstractCommand, INotifyPropertyChanged
    {
        public ATCSingleTest()
        {
            Regions = new List<(int begin, int end)>();
            AllowDrag = true;
            VisibleInDefinitions = false;
        }

        public ATCSingleTest(IATCommand iATCommand) : this()
        {
            // This checks exact runtime type equality, so a definition of a derived type passed to
            // a plain ATCSingleTest throws InvalidCastException.
            if (iATCommand.GetType() != this.GetType())
                throw new System.InvalidCastException();
            CommandDefinition = iATCommand;
            Caption = CommandDefinition.Caption;
            Id = CommandDefinition.Id;
            Name = CommandDefinition.Name;
            AllowDrag = true;
            UBasicCode = CommandDefinition.UBasicCode;

            Parameters = new CommandParameters();
            if (CommandDefinition.GetDetails() != null)
            {
                foreach (var item in CommandDefinition.GetDetails())
                {
                    Parameters.Add(new CommandParameter(item as CommandParameter));
                }
            }
        }

        public override IEnumerable<object> GetDetails()
        {
            return null;
        }
    }
}
