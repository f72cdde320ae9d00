/*
 * Reads and writes a list of auto-sequences as XML in a file under the user's Personal folder. The
 * static AutoSequences property loads on first use through loadAutoSequences. That method creates
 * an empty "Autosequences" file when none exists, then has LoadFile parse it and
 * FillComponentsWithXmlData build one AutoSequence per "Autosequence" element. Save rebuilds the
 * whole document from an in-memory list: AddAutoSequence writes each header and sequence, and
 * AddSteps, addFlowCommands, addctions and addParametersAndLimits write the nested steps,
 * commands, actions, parameters and limits. The file path, the parsed XDocument and the cached
 * list are static and shared by every caller, including DataBaseAutotests, which passes its own
 * paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;
using Manager.Database.AutotestDef;
using System.IO;
using Manager.Database.StructureDefinition.Autotests;
using System.Collections.ObjectModel;
using Manager.Database.GUIDataHelper;

namespace Manager.Database.Collections
{
    /// <summary>
    /// Collections
    /// </summary>
    public class Collections
    {
        /// <summary>
        /// Base folder ending in a backslash. On save this prefix is removed from picture paths, so
        /// "&lt;folder&gt;pic.png" is stored as "pic.png". On load it is handed to each
        /// AutoSequence.
        /// </summary>
        static string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Elsalix\";
        /// <summary>
        /// My autotests files path
        /// </summary>
        static string autotestFilePath = path + "CustomAutotests.xml";

        /// <summary>
        /// Gets or sets the XML autotest file.
        /// </summary>
        /// <value>
        /// The XML autotest file.
        /// </value>
        private static XDocument XmlAutotestFile { get; set; }

        /// <summary>
        /// The autositems
        /// </summary>
        static List<AutoSequence> autoSequences;
        /// <summary>
        /// Gets or sets the records.
        /// </summary>
        /// <value>
        /// The records.
        /// </value>
        public static List<AutoSequence> AutoSequences
        {
            get
            {
                // Loading happens on the first get. If loading fails, loadAutoSequences returns
                // null and the field stays null, so the next get tries again.
                if (autoSequences == null)
                {
                    autoSequences = loadAutoSequences(autotestFilePath);
                }
                return autoSequences;
            }
            // Replaces the cached list. The parameterless Save writes whatever list was set here.
            set { autoSequences = value; }
        }
       
        private bool isTempFile = false;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is a temporary file.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is temporary file; otherwise, <c>false</c>.
        /// </value>
        public bool IsTempFile
        {
            get { return isTempFile; }
            set { isTempFile = value; }
        }

        #region Autotests
        /// <summary>
        /// Loads the autosequences.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static List<AutoSequence> loadAutoSequences(string file)
        { 
           
            // A null or empty path returns an empty list without touching the disk.
            if (!string.IsNullOrEmpty(file))
            {
                try
                {
                   
                    // The empty document is written only when the file is missing. The directory
                    // is prepared first so that document.Save has somewhere to write.
                    if (!File.Exists(file))
                    {
                        MFile.CreateDirectoryFromFilePath(file);
                        XDocument document = new XDocument();
                        XElement root = new XElement("Autosequences");
                        document.Add(root);
                        document.Save(file);
                    }
                }
                catch (Exception e_)
                {
                    MLogger.WriteError("Can not create file", e_, true);
                    // Callers get null, not an empty list, when the file cannot be created.
                    return null;
                }

                // LoadFile can also return null, when the file exists but cannot be parsed.
                return LoadFile(file);
            }
            return new List<AutoSequence>();
        }

        /// <summary>
        /// Loads the file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        private static List<AutoSequence> LoadFile(string file)
        {
            try
            {
                // From loadAutoSequences the path is never empty here. For an empty path the empty
                // document yields an empty list.
                if (!string.IsNullOrEmpty(file))
                {
                    XmlAutotestFile = XDocument.Load(file);
                }
                else
                {
                    XmlAutotestFile = new XDocument();
                }
                // FillComponentsWithXmlData reads the static XmlAutotestFile assigned just above,
                // so these two steps must stay in this order.
                return FillComponentsWithXmlData();
            }
            catch (Exception e_)
            {
                MLogger.WriteError("Error on loading autotests :", e_, true);
                return null;
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public static void Save()
        {
            // The temporary file name is stored back into the static path, so later saves go to
            // the same temporary file.
            if (string.IsNullOrEmpty(autotestFilePath))
            {
                autotestFilePath = Path.GetTempFileName();
            }
            // Uses the field, not the property, so saving never triggers a load from disk.
            Save(autotestFilePath, autoSequences);
        }
        /// <summary>
        /// Saves the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="sequences">The sequences.</param>
        public static void Save(string filePath, List<AutoSequence> sequences)
        {
            // The document is built from scratch, so the file is fully replaced by the list's
            // contents.
            XDocument xDoc = new XDocument();
            XElement root = new XElement("Autosequences");
            xDoc.Add(root);
            foreach (AutoSequence autosequence in sequences)
            {
                AddAutoSequence(root, autosequence);
            }
            // With an empty path the document is built but not written anywhere.
            if (!string.IsNullOrEmpty(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                if (!fileInfo.Directory.Exists)
                {
                    Directory.CreateDirectory(fileInfo.Directory.FullName);
                }
                xDoc.Save(filePath);
            }
        }
        /// <summary>
        /// Adds the automatic sequence.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="autosequence">The autosequence.</param>
        private static void AddAutoSequence(XElement root, AutoSequence autosequence)
        {
            // The element's Id attribute comes from Index, while the header's Id element carries
            // the Guid.
            XElement auto = new XElement("Autosequence", new XAttribute("Id", autosequence.Index));
            root.Add(auto);

            XElement header = new XElement("Header",
                    new XElement("Id", autosequence.Guid.ToString()),
                    new XElement("Name", autosequence.Name),
                    new XElement("Description", autosequence.Description),
                    new XElement("Picture", autosequence.PictureFilePath != null ? autosequence.PictureFilePath.Replace(path, "") : ""),
                    new XElement("Editable", autosequence.Editable.ToString())
                );
            auto.Add(header);
            XElement sequence = new XElement("Sequence");
            auto.Add(sequence);
            AddSteps(sequence, autosequence.Steps);
        }
        /// <summary>
        /// Adds the steps.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <param name="steps">The steps.</param>
        private static void AddSteps(XElement sequence, ObservableCollection<SequenceStep> steps)
        {
            // The Index attribute is the step's position, from 0 to count minus 1, recomputed on
            // every save.
            XElement step = null;
            int index = 0;
            foreach (SequenceStep currentStep in steps)
            {
                step = new XElement("Step", new XAttribute("Index", index));
                step.SetElementValue("Name", currentStep.Name);
                step.SetElementValue("Description", currentStep.Description);
                step.SetElementValue("Loop", currentStep.Loop);
                step.SetElementValue("StepType", currentStep.StepType);
                // FlowCommands is added before Actions, so each step lists its flow commands
                // first.
                XElement flowCommands = new XElement("FlowCommands");
                step.Add(flowCommands);
                addFlowCommands(flowCommands, currentStep.FlowCommands);
                XElement actions = new XElement("Actions");
                addctions(actions, currentStep.Actions);
                step.Add(actions);
                sequence.Add(step);
                index++;
            }
        }

        /// <summary>
        /// Addctions the specified x actions.
        /// </summary>
        /// <param name="xActions">The x actions.</param>
        /// <param name="flowActions">The flow actions.</param>
        private static void addctions(XElement xActions, FlowActions flowActions)
        {
            foreach (FlowAction action in flowActions)
            {
                // Dispatches on the full type name. Objects of any other type are skipped without
                // output. Two namespace spellings map to ObjectFunctionViewData.
                switch (action.FlowObject.GetType().ToString())
                {
                    case "Manager.Database.StructureDefinition.Autotests.FlowCommand":
                        FlowCommand csa = (FlowCommand)action.FlowObject;
                        XElement xAction = new XElement("FlowAction", new XAttribute("Id", csa.Id));
                        // A Properties element is attached only when at least one property has a
                        // non-null value.
                        if (csa.Properties != null && csa.Properties.Count > 0)
                        {
                            XElement xParameters = new XElement("Properties");
                            foreach (FlowCommandProperty par in csa.Properties)
                            {
                                if (par.Value != null)
                                {
                                    // The property's name becomes the XML element name, and null
                                    // values are dropped.
                                    xParameters.Add(new XElement(par.Name.ToString(), par.Value));
                                }
                            }
                            if (xParameters.HasElements)
                            {
                                xAction.Add(xParameters);
                            }
                        }
                        xActions.Add(xAction);
                        break;

                    case "Manager.Database.GUIHelper.ObjectFunctionViewData":
                    case "Manager.Database.GUIDataHelper.ObjectFunctionViewData":
                        ObjectFunctionViewData ctus = (ObjectFunctionViewData)action.FlowObject;

                        // A test action is stored as a SingleTest element holding its function
                        // definition id in FID.
                        XElement xTestCommand = new XElement("SingleTest", new XElement("FID", ctus.FunctionDefinition.Id));
                        addParametersAndLimits(xTestCommand, ctus);
                        xActions.Add(xTestCommand);
                        break;
                }
            }
        }

        /// <summary>
        /// Addpars the and limits.
        /// </summary>
        /// <param name="singleTest">The single test.</param>
        /// <param name="functionDef">The function definition view data.</param>
        private static void addParametersAndLimits(XElement singleTest, ObjectFunctionViewData functionDef)
        {
            // Unlike Properties, the Parameters and Limits elements are always added, even when
            // they end up empty.
            XElement parameters = new XElement("Parameters");
            singleTest.Add(parameters);
            foreach (MvvParameter par in functionDef.Values.GetParameters())
            {
                if (par.Value != null)
                {
                    // Parameters with a null value are left out. The rest are written with their
                    // definition id and their value passed through
                    // StoredValue.ToStringWithoutUnit.
                    parameters.Add(new XElement("Parameter", new XAttribute("Id", par.ObjectDefinitionId), new StoredValue(par.Value.ToString()).ToStringWithoutUnit()));
                }
            }
            XElement limits = new XElement("Limits");
            singleTest.Add(limits);
            foreach (MvvLimit lim in functionDef.Values.GetLimits())
            {
                if (lim.Value != null)
                {
                    limits.Add(new XElement("Limit", new XAttribute("Id", lim.ObjectDefinitionId), new StoredValue(lim.Value.ToString()).ToStringWithoutUnit()));
                }
            }

        }
        /// <summary>
        /// Addflows the commands.
        /// </summary>
        /// <param name="xFlowCommands">The x flow commands.</param>
        /// <param name="flowCommands">The flow commands.</param>
        private static void addFlowCommands(XElement xFlowCommands, FlowCommands flowCommands)
        {
            foreach (FlowCommand flowCommand in flowCommands)
            {
                // Commands with status Unknown are not written at all.
                if (flowCommand.Status != FlowCommandStatus.Unknown)
                {
                    // Status is written as the enum value's hash code rather than its name.
                    XElement xFlowCommand = new XElement("FlowCommand",
                                            new XAttribute("Id", flowCommand.Id),
                                            new XElement("Status", flowCommand.Status.GetHashCode())
                                            );

                    // As with actions, Properties appears only when at least one value is
                    // non-null.
                    if (flowCommand.Properties != null && flowCommand.Properties.Count > 0)
                    {
                        XElement xProperties = new XElement("Properties");
                        foreach (FlowCommandProperty property in flowCommand.Properties)
                        {
                            if (property.Value != null)
                            {
                                xProperties.Add(new XElement(property.Name.ToString(), property.Value));
                            }
                        }

                        if (xProperties.HasElements)
                        {
                            xFlowCommand.Add(xProperties);
                        }
                    }

                    xFlowCommands.Add(xFlowCommand);

                }
            }
        }


        /// <summary>
        /// Fills the components with XML data.
        /// </summary>
        /// <returns></returns>
        private static List<AutoSequence> FillComponentsWithXmlData()
        {
            List<AutoSequence> newAutoSequences = new List<AutoSequence>();
            if (XmlAutotestFile != null)
            {
                // Descendants matches "Autosequence" at any depth below the root. ToList takes a
                // snapshot before the AutoSequence objects are built.
                foreach (XElement xElement in XmlAutotestFile.Descendants("Autosequence").ToList())
                {
                    AutoSequence autoSequence = new AutoSequence(xElement, path);
                    newAutoSequences.Add(autoSequence);
                }
            }
            return newAutoSequences;
        }

       
        #endregion
    }
}
