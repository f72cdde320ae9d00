using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Elsalix.SDK.Ipp
{

    /// <summary>
    /// Handles settings for the IPP Library.
    /// </summary>
    internal class Settings
    {

        #region CONSTANT FIELDS
        private const string DEFAULT_COMMUNICATION_TRACE_FILENAME = "communication.txt";
        private const string DEFAULT_WORKFLOW_TRACE_FILENAME = "workflow.txt";
        private const string SETTINGS_ELEMENT = "Settings";
        private const string TRACE_ELEMENT = "Trace";
        private const string COMMUNICATION_ELEMENT = "Communication";
        private const string WORKFLOW_ELEMENT = "Workflow";
        private const string FILENAME_ELEMENT = "FileName";
        private const string DEBUG_LEVEL_ELEMENT = "DebugLevel";
        private const string DIRECT_ATTRIBUTE = "Direct";
        private const string ENABLED_ATTRIBUTE = "Enabled";
        private const string INCOMING_PACKETS_ATTRIBUTE = "IncomingPackets";
        private const string OUTGOING_PACKETS_ATTRIBUTE = "OutgoingPackets";
        private const string INCOMING_RAW_DATA_ATTRIBUTE = "IncomingRawData";
        private const string SHOW_NORMAL_ATTRIBUTE = "ShowNormal";
        private const string SHOW_WARNINGS_ATTRIBUTE = "ShowWarnings";
        private const string SHOW_ERRORS_ATTRIBUTE = "ShowErrors";
        private const string SETTINGS_FILENAME = "ipplib.settings";
        #endregion

        #region NESTED CLASSES

        /// <summary>
        /// Debug level settings.
        /// </summary>
        public class DebugLevelSettings
        {

            /// <summary>
            /// Are normal debug infos shown?
            /// </summary>
            public bool ShowNormal { get; set; }

            /// <summary>
            /// Are warning debug infos shown?
            /// </summary>
            public bool ShowWarnings { get; set; }

            /// <summary>
            /// Are error debug infos shown?
            /// </summary>
            public bool ShowErrors { get; set; }

        }

        /// <summary>
        /// Base settings for tracing.
        /// </summary>
        public abstract class TraceSettingsBase
        {

            /// <summary>
            /// Is this type of tracing enabled?
            /// </summary>
            public bool Enabled { get; set; } = false;

            /// <summary>
            /// Name of the file to save the traces.
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// What debug level is being applied?
            /// </summary>
            public DebugLevelSettings DebugLevel { get; } = new DebugLevelSettings ();

        }

        /// <summary>
        /// Trace communication settings.
        /// </summary>
        public class TraceCommunicationSettings : Settings.TraceSettingsBase
        {

            /// <summary>
            /// Create a new TraceCommunicationSettings.
            /// </summary>
            public TraceCommunicationSettings ()
            {
                this.FileName = DEFAULT_COMMUNICATION_TRACE_FILENAME;
            }

            /// <summary>
            /// Are incoming packets saved?
            /// </summary>
            public bool IncomingPackets { get; set; } = false;

            /// <summary>
            /// Are outgoing packets saved?
            /// </summary>
            public bool OutgoingPackets { get; set; } = false;

            /// <summary>
            /// Are incoming raw data saved?
            /// </summary>
            public bool IncomingRawData { get; set; } = false;

        }

        /// <summary>
        /// Trace workflow settings.
        /// </summary>
        public class TraceWorkflowSettings : Settings.TraceSettingsBase
        {

            /// <summary>
            /// Create a new TraceWorkflowSettings.
            /// </summary>
            public TraceWorkflowSettings ()
            {
                this.FileName = DEFAULT_WORKFLOW_TRACE_FILENAME;
            }

        }

        /// <summary>
        /// Trace settings.
        /// </summary>
        public class TraceSettings
        {
            /// <summary>
            /// Directly trace to the Debug output?
            /// </summary>
            public bool Direct { get; set; } = false;

            /// <summary>
            /// Settings for tracing communication.
            /// </summary>
            public TraceCommunicationSettings Communication { get; } = new TraceCommunicationSettings ();

            /// <summary>
            /// Settings for tracing workflow.
            /// </summary>
            public TraceWorkflowSettings Workflow { get; } = new TraceWorkflowSettings ();
        }

        #endregion

        #region INSTANCE PROPERTIES

        /// <summary>
        /// Settings to trace IPP communication.
        /// </summary>
        public TraceSettings Trace { get; }

        #endregion

        #region STATIC METHODS

        /// <summary>
        /// Converts a string to a C#-style boolean string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>The given value converted to a C#-style boolean string.</returns>
        private static string ToCSBoolString (string value) => value.Substring (0, 1).ToUpperInvariant () + (value.Substring (1)).ToLowerInvariant ();

        /// <summary>
        /// Parses a debug level element.
        /// </summary>
        /// <param name="element">The element to parse.</param>
        /// <param name="settings">Where to save the settings.</param>
        private static void ParseDebugLevel (XElement element, DebugLevelSettings settings)
        {
            // Each attribute is parsed in its own try block, so a missing or invalid attribute
            // leaves that flag at its current value and does not stop the remaining ones.
            try
            {
                settings.ShowNormal = Boolean.Parse (Settings.ToCSBoolString (element.Attribute (SHOW_NORMAL_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            try
            {
                settings.ShowWarnings = Boolean.Parse (Settings.ToCSBoolString (element.Attribute (SHOW_WARNINGS_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            try
            {
                settings.ShowErrors = Boolean.Parse (Settings.ToCSBoolString (element.Attribute (SHOW_ERRORS_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }
        }

        /// <summary>
        /// Parses a communication element.
        /// </summary>
        /// <param name="communicationElement">The element to parse.</param>
        private static void ParseCommunication (XElement communicationElement)
        {
            try
            {
                // A missing attribute makes Attribute return null and the Value access throw; the
                // catch turns that into "keep default false".
                Settings.settings.Trace.Communication.Enabled = Boolean.Parse (Settings.ToCSBoolString (communicationElement.Attribute (ENABLED_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            try
            {
                Settings.settings.Trace.Communication.IncomingPackets = Boolean.Parse (Settings.ToCSBoolString (communicationElement.Attribute (INCOMING_PACKETS_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            try
            {
                Settings.settings.Trace.Communication.OutgoingPackets = Boolean.Parse (Settings.ToCSBoolString (communicationElement.Attribute (OUTGOING_PACKETS_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            try
            {
                Settings.settings.Trace.Communication.IncomingRawData = Boolean.Parse (Settings.ToCSBoolString (communicationElement.Attribute (INCOMING_RAW_DATA_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            XElement fileNameElement = communicationElement.Element (FILENAME_ELEMENT);
            if (fileNameElement != null)
            {
                // A FileName element replaces the default trace file name even when its text is
                // empty.
                Settings.settings.Trace.Communication.FileName = fileNameElement.Value;

                // An existing trace file is deleted while the settings are loaded, so every run
                // starts a fresh trace. This happens only when the settings file names a file
                // explicitly, never for the default name.
                if (File.Exists (Settings.settings.Trace.Communication.FileName))
                {
                    File.Delete (Settings.settings.Trace.Communication.FileName);
                }
            }

            XElement debugLevelElement = communicationElement.Element (DEBUG_LEVEL_ELEMENT);
            if (debugLevelElement != null)
            {
                Settings.ParseDebugLevel (debugLevelElement, Settings.settings.Trace.Communication.DebugLevel);
            }
        }

        /// <summary>
        /// Parses a Workflow element.
        /// </summary>
        /// <param name="workflowElement">The element to parse.</param>
        private static void ParseWorkflow (XElement workflowElement)
        {
            try
            {
                Settings.settings.Trace.Workflow.Enabled = Boolean.Parse (Settings.ToCSBoolString (workflowElement.Attribute (ENABLED_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            XElement fileNameElement = workflowElement.Element (FILENAME_ELEMENT);
            if (fileNameElement != null)
            {
                Settings.settings.Trace.Workflow.FileName = fileNameElement.Value;

                if (File.Exists (Settings.settings.Trace.Workflow.FileName))
                {
                    File.Delete (Settings.settings.Trace.Workflow.FileName);
                }
            }

            XElement debugLevelElement = workflowElement.Element (DEBUG_LEVEL_ELEMENT);
            if (debugLevelElement != null)
            {
                Settings.ParseDebugLevel (debugLevelElement, Settings.settings.Trace.Workflow.DebugLevel);
            }
        }

        /// <summary>
        /// Parses a Trace element.
        /// </summary>
        /// <param name="traceElement">The element to parse.</param>
        private static void ParseTrace (XElement traceElement)
        {
            try
            {
                Settings.settings.Trace.Direct = Boolean.Parse (Settings.ToCSBoolString (traceElement.Attribute (DIRECT_ATTRIBUTE).Value));
            }
            catch
            {
                // Exception ignored
            }

            XElement communicationElement = traceElement.Element (COMMUNICATION_ELEMENT);
            if (communicationElement != null)
            {
                Settings.ParseCommunication (communicationElement);
            }

            XElement workflowElement = traceElement.Element (WORKFLOW_ELEMENT);
            if (workflowElement != null)
            {
                Settings.ParseWorkflow (workflowElement);
            }
        }

        /// <summary>
        /// Parses a Settings element.
        /// </summary>
        /// <param name="settingsElement">The element to parse.</param>
        private static void ParseSettings (XElement settingsElement)
        {
            XElement traceElement = settingsElement.Element (TRACE_ELEMENT);
            if (traceElement != null)
            {
                Settings.ParseTrace (traceElement);
            }
        }

        /// <summary>
        /// Gets the settings from the settings file in the same directory.
        /// </summary>
        /// <returns>The settings.</returns>
        private static Settings GetSettings ()
        {
            // The static field is assigned before parsing because the Parse methods write straight
            // into Settings.settings rather than into a returned object.
            Settings.settings = new Settings ();

            // The relative name is resolved against the current working directory, not the
            // assembly's folder.
            if (File.Exists (Settings.SETTINGS_FILENAME))
            {
                // Any load or parse failure is swallowed, leaving whatever defaults and partial
                // values were set before the failure.
                try
                {
                    using (FileStream settingsFile = File.OpenRead (Settings.SETTINGS_FILENAME))
                    {
                        XElement settingsElement = XDocument.Load (settingsFile).Element (SETTINGS_ELEMENT);

                        if (settingsElement != null)
                        {
                            Settings.ParseSettings (settingsElement);
                        }
                    }
                }
                catch
                {
                    // Exception ignored
                }
            }

            return settings;
        }

        /// <summary>
        /// Get the one instance of this class. If does not exist,
        /// then create it first.
        /// </summary>
        /// <returns>The only instance of this class.</returns>
        public static Settings Get ()
        {
            // There is no locking, so two threads calling Get for the first time can each build
            // and parse the settings, and each may delete trace files.
            if (settings == null)
            {
                settings = Settings.GetSettings ();
            }

            return settings;
        }
        #endregion

        #region CLASS PROPERTIES

        /// <summary>
        /// Filename used to save IPP communication trace.
        /// Can be null.
        /// </summary>
        public static string TraceCommunicationFileName
        {
            // Nothing in this class assigns traceCommunicationFileName, so this property stays
            // null unless it is set elsewhere.
            get { return Settings.traceCommunicationFileName; }
        }

        #endregion
        #region CONSTRUCTORS
        private Settings ()
        {
            Trace = new TraceSettings ();
        }
        #endregion
        #region CLASS FIELDS
        private static string traceCommunicationFileName;
        private static Settings settings;
        #endregion
    }

}
