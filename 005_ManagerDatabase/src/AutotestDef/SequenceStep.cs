/*
 * Represents one step of an autotest sequence, built from a Step XML element. Parsing reads the
 * header values, fills default flow commands chosen by StepType, applies per-command data from the
 * XML and then adds the actions. StepType must therefore be set before FillFlowCommands runs, and
 * XML values land on top of the defaults. After parsing, changes in FlowCommands or Actions are
 * re-raised as a Reset on this object's CollectionChanged, and Loop changes raise PropertyChanged.
 * DeepCopy gives the copy its own command and action collections.
 */
namespace Manager.Database.AutotestDef
{
    using Manager.AppUtility;
    using Manager.Database.GUIDataHelper;
    using Manager.Database.StructureDefinition.Autotests;
    using ResourceDealer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class SequenceStep : System.ComponentModel.INotifyPropertyChanged, System.Collections.Specialized.INotifyCollectionChanged
    {
        private XElement xstep;
        private bool loading = false;
        public SequenceStep()
        {            
        }

        private void Actions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!loading)
            {
                OnCollectionchanged();
            }
        }

        public SequenceStep(XElement xstep):this()
        {
            // Set for the whole parse. Handlers are attached only afterwards, so events raised
            // while the collections fill are not forwarded.
            loading = true;
            this.xstep = xstep;            
            parseXmlStep(xstep);
            // Both collections share one handler, so a change in either shows up as a single Reset
            // on this step.
            Actions.CollectionChanged += Actions_CollectionChanged;
            FlowCommands.CollectionChanged += Actions_CollectionChanged;
            loading = false;
        }

        /// <summary>
        /// Parse xml to sequence step structure
        /// </summary>
        /// <param name="step"></param>
        private void parseXmlStep(XElement step)
        {
            // A missing or non-numeric Index attribute or Loop element leaves 0.
            Int32.TryParse((string)step.Attribute("Index"), out index);
            Name = (String)step.Element("Name");
            Description = (String)step.Element("Description");            
            Int32.TryParse((string)step.Element("Loop"), out loop);
            // Enum.Parse throws when StepType is missing or does not name a member, so the whole
            // SequenceStep construction fails.
            this.StepType = (StepType)Enum.Parse(typeof(StepType), (string)step.Element("StepType"));


            //Adding data from step definition
            FillFlowCommands();

            //updating staues from xml
            if (step.Element("FlowCommands") != null)
            {
                // Runs after FillFlowCommands, so XML values are applied to the default commands
                // already in the list.
                foreach (var fl in step.Element("FlowCommands").Descendants("FlowCommand"))
                {
                    flowCommands.UpdateFlowCommand(fl);
                }
            }

            if (step.Element("Actions") != null)
            {
            // Descendants also yields nested children such as FID and Index. AddAction ignores
            // elements not named SingleTest or FlowAction, so only the action elements themselves
            // are added.
            foreach (var fa in step.Element("Actions").Descendants())
            {
                    actions.AddAction(fa);
            
            }
            }
        }
        public void FillFlowCommands()
        {
            // Step types other than the three listed add no flow commands. Each matching
            // definition is passed through DeepCopy and the result is added, rather than the
            // shared definition object.
            switch (StepType)
            {
                case StepType.FirstStep:
                            this.flowCommands.AddRange((from flow in FlowCommandDefs.FlowCommands 
                                                        where flow.CommandType==FlowCommandType.BeforeStep
                                                        select flow).Select(fl=>fl.DeepCopy()).ToList<FlowCommand>());
                    break;
                // A single-test step gets both the before and after single-test commands, in
                // definition order.
                case StepType.SingleTestStep:
                    this.flowCommands.AddRange((from flow in FlowCommandDefs.FlowCommands
                                                where flow.CommandType == FlowCommandType.BeforeSingleTest||flow.CommandType==FlowCommandType.AfterSingleTest
                                                select flow).Select(fl=> fl.DeepCopy()).ToList<FlowCommand>());
                    break;
                case StepType.LastStep:
                    this.flowCommands.AddRange((from flow in FlowCommandDefs.FlowCommands
                                                where flow.CommandType == FlowCommandType.AfterStep
                                                select flow).Select(fl => fl.DeepCopy()).ToList<FlowCommand>());
                    break;
            }
        }
        /// <summary>
        /// Same parse as above, but default commands are chosen by the given command type instead
        /// of StepType, and StepType is not read from the XML.
        /// </summary>
        private void parseXmlStep(XElement step, FlowCommandType commandType)
        {
            Int32.TryParse((string)step.Attribute("Index"), out index);
            Name = (String)step.Element("Name");
            Description = (String)step.Element("Description");            
            Int32.TryParse((string)step.Element("Loop"), out loop);

            //Adding data from step definition
            this.flowCommands.AddRange((from flow in FlowCommandDefs.FlowCommands
                                        where flow.CommandType == commandType
                                        select flow).Select(fl => fl.DeepCopy()).ToList<FlowCommand>());
            //updating staues from xml
            if (step.Element("FlowCommands") != null)
            {
                foreach (var fl in step.Element("FlowCommands").Descendants("FlowCommand"))
                {
                    flowCommands.UpdateFlowCommand(fl);
                }
            }

            if (step.Element("Actions") != null)
            {
                foreach (var fa in step.Element("Actions").Descendants())
                {
                    actions.AddAction(fa);

                }
            }
        }

        private int index = 0;
        public int Index { get => index; set => index = value; }

        public StepType StepType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        private int loop = 0;
        /// <summary>
        /// Only Loop raises PropertyChanged, which SequenceStepCollection turns into a Reset of the
        /// step list. Index, Name, Description and the other setters raise nothing.
        /// </summary>
        public int Loop { get => loop;set {loop = value;OnPropertyChanged("Loop"); } }
        public bool Editable { get; set; } = false;

        FlowCommands flowCommands = new FlowCommands();
        public FlowCommands FlowCommands { get => flowCommands; set => flowCommands = value; }
        FlowActions actions = new FlowActions();
        public FlowActions Actions { get => actions; set => actions = value; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        private void OnCollectionchanged()
        {
            if (CollectionChanged != null)
            {
                // Sends Reset with no item details, so listeners must re-read the step.
                CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
        public object Clone()
        {
            return MemberwiseClone();
        }

        public SequenceStep DeepCopy()
        {
            // MemberwiseClone shares xstep, loading and the event delegates with the original.
            SequenceStep result = (SequenceStep)Clone();
            FlowCommands FCs = new FlowCommands();
                foreach (var FC in this.flowCommands)
                {
                // Each flow command in the new list is the result of that command's DeepCopy.
                FCs.Add(FC.DeepCopy());                
                }
            result.FlowCommands = FCs;


            //Clone all of the actions in the step
            FlowActions FAs = new FlowActions();
                // ToList takes a snapshot before copying, and each action is copied through
                // FlowAction.DeepCopy.
                foreach (var flowAction in this.Actions.ToList())
                {
                FAs.Add(flowAction.DeepCopy());
                }
            // The new collections are assigned without attaching Actions_CollectionChanged.
            // Changes in the copy's commands or actions therefore do not raise the copy's
            // CollectionChanged.
            result.Actions = FAs;
            
            return result;
        }       


    }



}
