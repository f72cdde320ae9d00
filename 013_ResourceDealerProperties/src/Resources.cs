/*
 * Exposes the assembly's embedded localized strings, icons and bitmaps through static read-only
 * properties. Each getter passes one fixed key and the shared resourceCulture to a single lazily
 * built ResourceManager, and returns the result as a string or casts it to Icon or Bitmap. The two
 * static fields are the only state: the manager is built on first use and kept, and the culture
 * field, set only through Culture, steers every later lookup. Nothing is loaded until the first
 * property or ResourceManager read. When Culture is left null, each lookup follows the calling
 * thread's current UI culture.
 */
namespace ResourceDealer.Properties
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using ResourceDealer;

    /// <summary>
    /// DebuggerNonUserCode makes a debugger running with Just My Code step over these getters
    /// instead of stopping inside them. GeneratedCode tags the class with the named resource tool,
    /// which code analysis tools use to treat it apart from hand-written classes.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Resources
    {
        /// <summary>
        /// Passed as the culture argument to every GetString and GetObject call below; it starts as
        /// null and changes only through the Culture setter.
        /// </summary>
        private static CultureInfo resourceCulture;
        /// <summary>
        /// Holds the one manager once it is built and is never cleared, so the base name and
        /// assembly fixed at first use stay for the life of the process.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Every member is static, so an instance carries no state; the internal constructor stops
        /// code outside this assembly from creating one while still allowing it inside.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// EditorBrowsableState.Advanced lets IDE completion lists hide Culture and
        /// ResourceManager, depending on editor settings; it does not change who can call them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            // Returns null until something assigns a value; null is handed straight to
            // ResourceManager, which then substitutes the calling thread's CurrentUICulture for
            // that lookup.
            get
            {
                return resourceCulture;
            }
            // The new value applies only to reads made after the assignment. Strings already read,
            // such as captions already put on controls, keep the old language until their
            // properties are read again. Setting null restores the per-thread CurrentUICulture
            // behaviour, and because the field is static, one assignment changes lookups made on
            // every thread.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Public so callers can reach keys that have no property here, or call GetObject or
        /// GetStream directly; every lookup, typed property or not, goes through the one cached
        /// manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                // Reading the field once into a local means the null test and the returned value
                // are the same reference, even if another thread assigns the field in between.
                ResourceManager manager = resourceMan;
                // The base name must match the embedded resource name. The main assembly is
                // searched for ResourceDealer.Properties.Resources.resources, and satellite
                // assemblies in culture-named subfolders supply the localized sets. Building the
                // manager opens nothing, so a missing or misnamed resource first shows up as
                // MissingManifestResourceException on the first GetString or GetObject call. No
                // lock is taken: two threads racing on the first read may each build a manager,
                // and the field keeps the one assigned last.
                return manager ?? (resourceMan = new ResourceManager("ResourceDealer.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        /// <summary>
        /// Property name and key happen to be equal, but only the quoted key decides which entry is
        /// read. Renaming the property leaves the lookup unchanged, while editing the quoted string
        /// without renaming the resource entry makes the getter return null.
        /// </summary>
        public static string AdditionalInstruments
        {
            get
            {
                // Lookup walks the culture fallback chain. With Culture set to fr-CA it tries the
                // fr-CA set, then fr, then the neutral set in the main assembly, and returns the
                // first entry named AdditionalInstruments. If no set in the chain has that key,
                // GetString returns null rather than throwing, so a caller that calls a string
                // method on the result fails at that point instead.
                return ResourceManager.GetString("AdditionalInstruments", resourceCulture);
            }
        }

        public static string AddPages
        {
            get
            {
                return ResourceManager.GetString("AddPages", resourceCulture);
            }
        }

        public static string Alarm
        {
            get
            {
                // A culture with no satellite assembly at all is not an error. The lookup moves on
                // to the parent culture and then to the neutral set, so the text appears in the
                // neutral language.
                return ResourceManager.GetString("Alarm", resourceCulture);
            }
        }

        public static string All
        {
            get
            {
                // An entry that exists with an empty value comes back as an empty string, which is
                // different from the null a missing key gives; a caller that tests only for null
                // would show blank text.
                return ResourceManager.GetString("All", resourceCulture);
            }
        }

        public static string AllLevels
        {
            get
            {
                return ResourceManager.GetString("AllLevels", resourceCulture);
            }
        }

        public static string ApplianceID
        {
            get
            {
                return ResourceManager.GetString("ApplianceID", resourceCulture);
            }
        }

        public static string ApplianceInfo
        {
            get
            {
                return ResourceManager.GetString("ApplianceInfo", resourceCulture);
            }
        }

        public static string ApplianceName
        {
            get
            {
                return ResourceManager.GetString("ApplianceName", resourceCulture);
            }
        }

        public static string ApplianceType
        {
            get
            {
                return ResourceManager.GetString("ApplianceType", resourceCulture);
            }
        }

        /// <summary>
        /// GetObject returns object, so the cast sets the property type. An entry holding an Icon
        /// is returned as is, and a missing entry yields null because casting null succeeds. An
        /// entry of any other type throws InvalidCastException here, at the read, not later where
        /// the icon is used.
        /// </summary>
        public static Icon MivatorHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("MivatorHome", resourceCulture);
            }
        }

        public static Bitmap MivatorSplashScreen
        {
            get
            {
                // Images go through the same culture fallback as text, so a satellite set holding
                // a bitmap under MivatorSplashScreen would replace the neutral image for readers
                // in that culture.
                return (Bitmap) ResourceManager.GetObject("MivatorSplashScreen", resourceCulture);
            }
        }

        public static string Auto
        {
            get
            {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }

        public static string AutoPrint
        {
            get
            {
                return ResourceManager.GetString("AutoPrint", resourceCulture);
            }
        }

        public static string AutoSave
        {
            get
            {
                return ResourceManager.GetString("AutoSave", resourceCulture);
            }
        }

        public static string Autotest
        {
            get
            {
                return ResourceManager.GetString("Autotest", resourceCulture);
            }
        }

        public static string Balcony
        {
            get
            {
                return ResourceManager.GetString("Balcony", resourceCulture);
            }
        }

        public static string Basement
        {
            get
            {
                return ResourceManager.GetString("Basement", resourceCulture);
            }
        }

        public static string Bathroom
        {
            get
            {
                return ResourceManager.GetString("Bathroom", resourceCulture);
            }
        }

        public static string Bedroom
        {
            get
            {
                return ResourceManager.GetString("Bedroom", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing in this class chooses between the Home icons or between the splash bitmaps; each
        /// property returns only the entry stored under its own key.
        /// </summary>
        public static Icon TelverenHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("TelverenHome", resourceCulture);
            }
        }

        public static Bitmap TelverenSplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("TelverenSplashScreen", resourceCulture);
            }
        }

        public static string BuzzerMode
        {
            get
            {
                return ResourceManager.GetString("BuzzerMode", resourceCulture);
            }
        }

        /// <summary>
        /// The bitmap that pairs with CAHome, CASplashScreen, is declared further down among the
        /// string entries. Member order has no effect, since every getter looks up by key alone.
        /// </summary>
        public static Icon CAHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("CAHome", resourceCulture);
            }
        }

        public static string CalculatingData
        {
            get
            {
                return ResourceManager.GetString("CalculatingData", resourceCulture);
            }
        }

        public static string CalDate
        {
            get
            {
                return ResourceManager.GetString("CalDate", resourceCulture);
            }
        }

        public static string CalibrationDate
        {
            get
            {
                return ResourceManager.GetString("CalibrationDate", resourceCulture);
            }
        }

        public static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string CanNotConnectToServer
        {
            get
            {
                return ResourceManager.GetString("CanNotConnectToServer", resourceCulture);
            }
        }

        public static Bitmap CASplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CASplashScreen", resourceCulture);
            }
        }

        public static string CertificateGroup
        {
            get
            {
                return ResourceManager.GetString("CertificateGroup", resourceCulture);
            }
        }

        public static string Changed
        {
            get
            {
                return ResourceManager.GetString("Changed", resourceCulture);
            }
        }

        public static string ChangesLost
        {
            get
            {
                return ResourceManager.GetString("ChangesLost", resourceCulture);
            }
        }

        public static string Channel
        {
            get
            {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }

        public static string ChildrenRoom
        {
            get
            {
                return ResourceManager.GetString("ChildrenRoom", resourceCulture);
            }
        }

        public static string ClearAll
        {
            get
            {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }

        public static string ClickToProceed
        {
            get
            {
                return ResourceManager.GetString("ClickToProceed", resourceCulture);
            }
        }

        public static string Close
        {
            get
            {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string ClosingConnection
        {
            get
            {
                return ResourceManager.GetString("ClosingConnection", resourceCulture);
            }
        }

        public static string CloudActivityLog
        {
            get
            {
                return ResourceManager.GetString("CloudActivityLog", resourceCulture);
            }
        }

        /// <summary>
        /// Colon, Comma, Dash, Dot and SemmiColon fetch punctuation through the culture lookup too,
        /// so text built from them uses whatever the active resource set stores rather than a fixed
        /// character literal.
        /// </summary>
        public static string Colon
        {
            get
            {
                return ResourceManager.GetString("Colon", resourceCulture);
            }
        }

        /// <summary>
        /// A separator read here comes from the resource set, not from CultureInfo formatting data,
        /// so it can differ from TextInfo.ListSeparator for the same culture.
        /// </summary>
        public static string Comma
        {
            get
            {
                return ResourceManager.GetString("Comma", resourceCulture);
            }
        }

        public static string Comment
        {
            get
            {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }

        public static string CommunicationSettings
        {
            get
            {
                return ResourceManager.GetString("CommunicationSettings", resourceCulture);
            }
        }

        public static string ConfirmationToDelete
        {
            get
            {
                return ResourceManager.GetString("ConfirmationToDelete", resourceCulture);
            }
        }

        public static string ConnectedWith
        {
            get
            {
                return ResourceManager.GetString("ConnectedWith", resourceCulture);
            }
        }

        public static string ConnectingToNewsServer
        {
            get
            {
                return ResourceManager.GetString("ConnectingToNewsServer", resourceCulture);
            }
        }

        public static string ConvertingFile
        {
            get
            {
                return ResourceManager.GetString("ConvertingFile", resourceCulture);
            }
        }

        public static string Copy
        {
            get
            {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        public static string CordlessLink
        {
            get
            {
                return ResourceManager.GetString("CordlessLink", resourceCulture);
            }
        }

        public static string Corridor
        {
            get
            {
                return ResourceManager.GetString("Corridor", resourceCulture);
            }
        }

        public static string CosPhi
        {
            get
            {
                return ResourceManager.GetString("CosPhi", resourceCulture);
            }
        }

        public static string Court
        {
            get
            {
                return ResourceManager.GetString("Court", resourceCulture);
            }
        }

        public static string CreatedDate
        {
            get
            {
                return ResourceManager.GetString("CreatedDate", resourceCulture);
            }
        }

        public static string CreateNewFolder
        {
            get
            {
                return ResourceManager.GetString("CreateNewFolder", resourceCulture);
            }
        }

        public static string CreateNewProject
        {
            get
            {
                return ResourceManager.GetString("CreateNewProject", resourceCulture);
            }
        }

        public static string CreateSOLRERELFromSelected
        {
            get
            {
                return ResourceManager.GetString("CreateSOLRERELFromSelected", resourceCulture);
            }
        }

        public static string Current
        {
            get
            {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }

        /// <summary>
        /// Identifiers cannot contain spaces, so the property name turns each space into an
        /// underscore while the key keeps the spaces. Looking for the underscore form among the
        /// resource entries finds nothing.
        /// </summary>
        public static string Custom_lists_on_the_instrument_will_be_overwritten
        {
            get
            {
                // Because the key is a whole sentence, changing that wording in the resource file
                // renames the entry, and this getter then returns null until the quoted key is
                // changed to match.
                return ResourceManager.GetString("Custom lists on the instrument will be overwritten", resourceCulture);
            }
        }

        public static string CustomInspection
        {
            get
            {
                return ResourceManager.GetString("CustomInspection", resourceCulture);
            }
        }

        public static string Dash
        {
            get
            {
                return ResourceManager.GetString("Dash", resourceCulture);
            }
        }

        public static string DataFiles
        {
            get
            {
                return ResourceManager.GetString("DataFiles", resourceCulture);
            }
        }

        public static string DateOfRepair
        {
            get
            {
                return ResourceManager.GetString("DateOfRepair", resourceCulture);
            }
        }

        public static string DefaultApplianceID
        {
            get
            {
                return ResourceManager.GetString("DefaultApplianceID", resourceCulture);
            }
        }

        public static string Delay
        {
            get
            {
                return ResourceManager.GetString("Delay", resourceCulture);
            }
        }

        public static string Delete
        {
            get
            {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DeletenodeCaption
        {
            get
            {
                return ResourceManager.GetString("DeletenodeCaption", resourceCulture);
            }
        }

        public static string DeleteProject
        {
            get
            {
                return ResourceManager.GetString("DeleteProject", resourceCulture);
            }
        }

        public static string Deleting
        {
            get
            {
                return ResourceManager.GetString("Deleting", resourceCulture);
            }
        }

        public static string DeletingAutotests
        {
            get
            {
                return ResourceManager.GetString("DeletingAutotests", resourceCulture);
            }
        }

        public static string Details
        {
            get
            {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }

        public static string DiningRoom
        {
            get
            {
                return ResourceManager.GetString("DiningRoom", resourceCulture);
            }
        }

        public static string Disconnected
        {
            get
            {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }

        public static string Display
        {
            get
            {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }

        /// <summary>
        /// This uses the same space-to-underscore mapping. The key has no trailing punctuation, so
        /// an entry named with a question mark at the end would not match.
        /// </summary>
        public static string Do_you_want_to_continue
        {
            get
            {
                return ResourceManager.GetString("Do you want to continue", resourceCulture);
            }
        }

        public static string Dot
        {
            get
            {
                return ResourceManager.GetString("Dot", resourceCulture);
            }
        }

        /// <summary>
        /// dotBlue, dotEmpty, dotGreen and dotRed start with a lowercase letter, and so do their
        /// keys. The cast to Bitmap throws InvalidCastException if the entry under one of these
        /// keys holds another image type, such as an Icon.
        /// </summary>
        public static Bitmap dotBlue
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("dotBlue", resourceCulture);
            }
        }

        public static Bitmap dotEmpty
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("dotEmpty", resourceCulture);
            }
        }

        public static Bitmap dotGreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("dotGreen", resourceCulture);
            }
        }

        /// <summary>
        /// Every read performs a new lookup through the manager. ResourceManager keeps loaded
        /// resource sets per culture, so repeated reads do not reopen the resource stream, but the
        /// lookup and cast still run on each access. A caller drawing many rows can keep the result
        /// in a variable instead of reading the property each time.
        /// </summary>
        public static Bitmap dotRed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("dotRed", resourceCulture);
            }
        }

        public static string DownloadAutotest
        {
            get
            {
                return ResourceManager.GetString("DownloadAutotest", resourceCulture);
            }
        }

        /// <summary>
        /// Download and Upload texts, such as DownloadComplete and UploadComplete, are separate
        /// keys, and fallback works per key. If the fr-CA set lacks DownloadComplete but has
        /// UploadComplete, only DownloadComplete falls back to fr and then to the neutral text.
        /// </summary>
        public static string DownloadComplete
        {
            get
            {
                return ResourceManager.GetString("DownloadComplete", resourceCulture);
            }
        }

        public static string DownloadCustomList
        {
            get
            {
                return ResourceManager.GetString("DownloadCustomList", resourceCulture);
            }
        }

        public static string DownloadData
        {
            get
            {
                return ResourceManager.GetString("DownloadData", resourceCulture);
            }
        }

        public static string Downloading
        {
            get
            {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }

        public static string DownloadingAutotest
        {
            get
            {
                return ResourceManager.GetString("DownloadingAutotest", resourceCulture);
            }
        }

        public static string DownloadingCustomList
        {
            get
            {
                return ResourceManager.GetString("DownloadingCustomList", resourceCulture);
            }
        }

        public static string DownloadingProject
        {
            get
            {
                return ResourceManager.GetString("DownloadingProject", resourceCulture);
            }
        }

        public static string DownloadToCurrentFile
        {
            get
            {
                return ResourceManager.GetString("DownloadToCurrentFile", resourceCulture);
            }
        }

        public static string DownloadToNewFile
        {
            get
            {
                return ResourceManager.GetString("DownloadToNewFile", resourceCulture);
            }
        }

        public static string DrawingTable
        {
            get
            {
                return ResourceManager.GetString("DrawingTable", resourceCulture);
            }
        }

        public static string DriveOutput
        {
            get
            {
                return ResourceManager.GetString("DriveOutput", resourceCulture);
            }
        }

        public static string DueTest
        {
            get
            {
                return ResourceManager.GetString("DueTest", resourceCulture);
            }
        }

        public static string Duration
        {
            get
            {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        public static string Editable
        {
            get
            {
                return ResourceManager.GetString("Editable", resourceCulture);
            }
        }

        public static string ElectricalEquipmentReports
        {
            get
            {
                return ResourceManager.GetString("ElectricalEquipmentReports", resourceCulture);
            }
        }

        /// <summary>
        /// Here the underscore is part of the key itself, unlike the sentence keys where it stands
        /// in for a space, so the quoted string must keep it.
        /// </summary>
        public static string End_Status
        {
            get
            {
                return ResourceManager.GetString("End_Status", resourceCulture);
            }
        }

        public static string Entrance
        {
            get
            {
                return ResourceManager.GetString("Entrance", resourceCulture);
            }
        }

        public static string EquipmentUser
        {
            get
            {
                return ResourceManager.GetString("EquipmentUser", resourceCulture);
            }
        }

        public static string ErrorCaption
        {
            get
            {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }

        public static string EVSEReports
        {
            get
            {
                return ResourceManager.GetString("EVSEReports", resourceCulture);
            }
        }

        public static string Expanding
        {
            get
            {
                return ResourceManager.GetString("Expanding", resourceCulture);
            }
        }

        public static string Export
        {
            get
            {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }

        public static string Exporting
        {
            get
            {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }

        public static string ExternalOKKeyMode
        {
            get
            {
                return ResourceManager.GetString("ExternalOKKeyMode", resourceCulture);
            }
        }

        public static string Fail
        {
            get
            {
                return ResourceManager.GetString("Fail", resourceCulture);
            }
        }

        /// <summary>
        /// False and True return display text for the two values, not bool literals. Text compared
        /// against them matches only when both were read under the same Culture, and bool.Parse
        /// accepts only the invariant names, not localized text.
        /// </summary>
        public static string False
        {
            get
            {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }

        public static string File
        {
            get
            {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }

        public static string FileModified
        {
            get
            {
                return ResourceManager.GetString("FileModified", resourceCulture);
            }
        }

        public static string Filter
        {
            get
            {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }

        public static string Finished
        {
            get
            {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }

        public static string FirstStep
        {
            get
            {
                return ResourceManager.GetString("FirstStep", resourceCulture);
            }
        }

        public static string Floor
        {
            get
            {
                return ResourceManager.GetString("Floor", resourceCulture);
            }
        }

        public static string FlowProtocol
        {
            get
            {
                return ResourceManager.GetString("FlowProtocol", resourceCulture);
            }
        }

        public static string FlowSettings
        {
            get
            {
                return ResourceManager.GetString("FlowSettings", resourceCulture);
            }
        }

        public static string Footer
        {
            get
            {
                return ResourceManager.GetString("Footer", resourceCulture);
            }
        }

        public static string Functional
        {
            get
            {
                return ResourceManager.GetString("Functional", resourceCulture);
            }
        }

        public static string FuseRating
        {
            get
            {
                return ResourceManager.GetString("FuseRating", resourceCulture);
            }
        }

        public static string FWVersion
        {
            get
            {
                return ResourceManager.GetString("FWVersion", resourceCulture);
            }
        }

        public static string Garage
        {
            get
            {
                return ResourceManager.GetString("Garage", resourceCulture);
            }
        }

        public static string General
        {
            get
            {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }

        public static string Graphs
        {
            get
            {
                return ResourceManager.GetString("Graphs", resourceCulture);
            }
        }

        public static string Group
        {
            get
            {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        public static string Header
        {
            get
            {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }

        /// <summary>
        /// Keys are matched case-sensitively because IgnoreCase keeps its default of false on the
        /// manager built above. The lowercase home entry is therefore separate from any entry named
        /// Home, and HomeCaption is its own string entry.
        /// </summary>
        public static Icon home
        {
            get
            {
                return (Icon) ResourceManager.GetObject("home", resourceCulture);
            }
        }

        public static string HomeCaption
        {
            get
            {
                return ResourceManager.GetString("HomeCaption", resourceCulture);
            }
        }

        public static string HWVersion
        {
            get
            {
                return ResourceManager.GetString("HWVersion", resourceCulture);
            }
        }

        /// <summary>
        /// In expressions inside this class, the simple name Image binds to this string property
        /// rather than to System.Drawing.Image. A static call such as Image.FromFile written here
        /// would not reach the drawing type unless it is qualified in full.
        /// </summary>
        public static string Image
        {
            get
            {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }

        /// <summary>
        /// ImagePath is read with GetString, so it returns text from the resource set; this class
        /// neither resolves nor checks it as a file location.
        /// </summary>
        public static string ImagePath
        {
            get
            {
                return ResourceManager.GetString("ImagePath", resourceCulture);
            }
        }

        public static string Increment
        {
            get
            {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }

        public static string Infinite
        {
            get
            {
                return ResourceManager.GetString("Infinite", resourceCulture);
            }
        }

        public static string InfoCaption
        {
            get
            {
                return ResourceManager.GetString("InfoCaption", resourceCulture);
            }
        }

        public static string InputPins
        {
            get
            {
                return ResourceManager.GetString("InputPins", resourceCulture);
            }
        }

        public static string InspectionComment
        {
            get
            {
                return ResourceManager.GetString("InspectionComment", resourceCulture);
            }
        }

        public static string InspectionDataFile
        {
            get
            {
                return ResourceManager.GetString("InspectionDataFile", resourceCulture);
            }
        }

        public static string InspectionExpertmode
        {
            get
            {
                return ResourceManager.GetString("InspectionExpertmode", resourceCulture);
            }
        }

        public static string InspectionName
        {
            get
            {
                return ResourceManager.GetString("InspectionName", resourceCulture);
            }
        }

        public static string Inspector
        {
            get
            {
                return ResourceManager.GetString("Inspector", resourceCulture);
            }
        }

        public static string InstallFw
        {
            get
            {
                return ResourceManager.GetString("InstallFw", resourceCulture);
            }
        }

        public static string Instrument
        {
            get
            {
                return ResourceManager.GetString("Instrument", resourceCulture);
            }
        }

        public static string InstrumentChecking
        {
            get
            {
                return ResourceManager.GetString("InstrumentChecking", resourceCulture);
            }
        }

        public static string InstrumentInfo
        {
            get
            {
                return ResourceManager.GetString("InstrumentInfo", resourceCulture);
            }
        }

        public static string InstrumentModules
        {
            get
            {
                return ResourceManager.GetString("InstrumentModules", resourceCulture);
            }
        }

        public static string InventoryNumber
        {
            get
            {
                return ResourceManager.GetString("InventoryNumber", resourceCulture);
            }
        }

        public static string Item
        {
            get
            {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }

        public static string Kitchen
        {
            get
            {
                return ResourceManager.GetString("Kitchen", resourceCulture);
            }
        }

        public static string LampsHVMode
        {
            get
            {
                return ResourceManager.GetString("LampsHVMode", resourceCulture);
            }
        }

        public static string LampsPassFailMode
        {
            get
            {
                return ResourceManager.GetString("LampsPassFailMode", resourceCulture);
            }
        }

        public static string Laundry
        {
            get
            {
                return ResourceManager.GetString("Laundry", resourceCulture);
            }
        }

        public static string Licensed
        {
            get
            {
                return ResourceManager.GetString("Licensed", resourceCulture);
            }
        }

        public static string LightningInstallationReports
        {
            get
            {
                return ResourceManager.GetString("LightningInstallationReports", resourceCulture);
            }
        }

        /// <summary>
        /// Singular and plural forms, such as Limit and Limits, Result and Results, Parameter and
        /// Parameters, Singletest and Singletests, are separate entries. Nothing here picks a form
        /// by count, so the caller must choose the property.
        /// </summary>
        public static string Limit
        {
            get
            {
                return ResourceManager.GetString("Limit", resourceCulture);
            }
        }

        public static string Limits
        {
            get
            {
                return ResourceManager.GetString("Limits", resourceCulture);
            }
        }

        public static string ListOfPVModuleFiles
        {
            get
            {
                return ResourceManager.GetString("ListOfPVModuleFiles", resourceCulture);
            }
        }

        public static string LivingRoom
        {
            get
            {
                return ResourceManager.GetString("LivingRoom", resourceCulture);
            }
        }

        public static string Loading
        {
            get
            {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }

        public static string Location
        {
            get
            {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }

        public static string LoopBegin
        {
            get
            {
                return ResourceManager.GetString("LoopBegin", resourceCulture);
            }
        }

        public static string LoopEnd
        {
            get
            {
                return ResourceManager.GetString("LoopEnd", resourceCulture);
            }
        }

        public static string LoopIterations
        {
            get
            {
                return ResourceManager.GetString("LoopIterations", resourceCulture);
            }
        }

        public static string MachineReports
        {
            get
            {
                return ResourceManager.GetString("MachineReports", resourceCulture);
            }
        }

        public static string Manual
        {
            get
            {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }

        public static string Manufacturer
        {
            get
            {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }

        /// <summary>
        /// ZalvitroHome is cast to Icon and ZalvitroSplashScreen to Bitmap in separate lookups, so
        /// one entry can be present while the other is missing and reads as null.
        /// </summary>
        public static Icon ZalvitroHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ZalvitroHome", resourceCulture);
            }
        }

        public static Bitmap ZalvitroSplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ZalvitroSplashScreen", resourceCulture);
            }
        }

        public static string MeansOfProtection
        {
            get
            {
                return ResourceManager.GetString("MeansOfProtection", resourceCulture);
            }
        }

        public static string MeasurementComment
        {
            get
            {
                return ResourceManager.GetString("MeasurementComment", resourceCulture);
            }
        }

        public static string MeasurementName
        {
            get
            {
                return ResourceManager.GetString("MeasurementName", resourceCulture);
            }
        }

        public static Icon RenberiaHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("RenberiaHome", resourceCulture);
            }
        }

        public static Bitmap RenberiaSplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RenberiaSplashScreen", resourceCulture);
            }
        }

        public static string Merge
        {
            get
            {
                return ResourceManager.GetString("Merge", resourceCulture);
            }
        }

        public static string MergedFile
        {
            get
            {
                return ResourceManager.GetString("MergedFile", resourceCulture);
            }
        }

        public static string MIName
        {
            get
            {
                return ResourceManager.GetString("MIName", resourceCulture);
            }
        }

        public static string Model
        {
            get
            {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }

        public static string Module
        {
            get
            {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }

        public static string MoveDown
        {
            get
            {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }

        public static string MoveUp
        {
            get
            {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }

        public static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NewAutotest
        {
            get
            {
                return ResourceManager.GetString("NewAutotest", resourceCulture);
            }
        }

        public static string NewDocument
        {
            get
            {
                return ResourceManager.GetString("NewDocument", resourceCulture);
            }
        }

        public static string NewFolder
        {
            get
            {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }

        public static string NewGroup
        {
            get
            {
                return ResourceManager.GetString("NewGroup", resourceCulture);
            }
        }

        public static string NewGroupOfAutotests
        {
            get
            {
                return ResourceManager.GetString("NewGroupOfAutotests", resourceCulture);
            }
        }

        public static string NewItem
        {
            get
            {
                return ResourceManager.GetString("NewItem", resourceCulture);
            }
        }

        public static string NewProject
        {
            get
            {
                return ResourceManager.GetString("NewProject", resourceCulture);
            }
        }

        public static string NextTest
        {
            get
            {
                return ResourceManager.GetString("NextTest", resourceCulture);
            }
        }

        public static string No
        {
            get
            {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string NoDocumentFound
        {
            get
            {
                return ResourceManager.GetString("NoDocumentFound", resourceCulture);
            }
        }

        public static string NominalFrequency
        {
            get
            {
                return ResourceManager.GetString("NominalFrequency", resourceCulture);
            }
        }

        public static string NominalPower
        {
            get
            {
                return ResourceManager.GetString("NominalPower", resourceCulture);
            }
        }

        public static string NominalVoltage
        {
            get
            {
                return ResourceManager.GetString("NominalVoltage", resourceCulture);
            }
        }

        public static string NoNotificationMode
        {
            get
            {
                return ResourceManager.GetString("NoNotificationMode", resourceCulture);
            }
        }

        public static string NumberOfPhases
        {
            get
            {
                return ResourceManager.GetString("NumberOfPhases", resourceCulture);
            }
        }

        public static string Off
        {
            get
            {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        public static string Office
        {
            get
            {
                return ResourceManager.GetString("Office", resourceCulture);
            }
        }

        public static string OffInfinity
        {
            get
            {
                return ResourceManager.GetString("OffInfinity", resourceCulture);
            }
        }

        public static string OK
        {
            get
            {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string On
        {
            get
            {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        public static string Open
        {
            get
            {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }

        public static string OpenFile
        {
            get
            {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }

        public static string OpeningAutotest
        {
            get
            {
                return ResourceManager.GetString("OpeningAutotest", resourceCulture);
            }
        }

        public static string OpeningProject
        {
            get
            {
                return ResourceManager.GetString("OpeningProject", resourceCulture);
            }
        }

        /// <summary>
        /// The three OperationAET entries are distinct keys that differ only in their suffix. No
        /// lookup by status value exists here, so code that maps a status to text must pick the
        /// matching property itself.
        /// </summary>
        public static string OperationAETFail
        {
            get
            {
                return ResourceManager.GetString("OperationAETFail", resourceCulture);
            }
        }

        public static string OperationAETNoStatus
        {
            get
            {
                return ResourceManager.GetString("OperationAETNoStatus", resourceCulture);
            }
        }

        public static string OperationAETPass
        {
            get
            {
                return ResourceManager.GetString("OperationAETPass", resourceCulture);
            }
        }

        public static string OperationAfterEndTest
        {
            get
            {
                return ResourceManager.GetString("OperationAfterEndTest", resourceCulture);
            }
        }

        public static string OperationCanceledByUser
        {
            get
            {
                return ResourceManager.GetString("OperationCanceledByUser", resourceCulture);
            }
        }

        public static string Or
        {
            get
            {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }

        public static string OutputPins
        {
            get
            {
                return ResourceManager.GetString("OutputPins", resourceCulture);
            }
        }

        public static string Page
        {
            get
            {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }

        public static string Parameter
        {
            get
            {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }

        public static string Parameters
        {
            get
            {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }

        public static string Pass
        {
            get
            {
                return ResourceManager.GetString("Pass", resourceCulture);
            }
        }

        public static string Path
        {
            get
            {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }

        public static string PATProPlusReports
        {
            get
            {
                return ResourceManager.GetString("PATProPlusReports", resourceCulture);
            }
        }

        public static string Pause
        {
            get
            {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }

        public static string PauseType
        {
            get
            {
                return ResourceManager.GetString("PauseType", resourceCulture);
            }
        }

        public static string PendingDownload
        {
            get
            {
                return ResourceManager.GetString("PendingDownload", resourceCulture);
            }
        }

        public static string PendingUpload
        {
            get
            {
                return ResourceManager.GetString("PendingUpload", resourceCulture);
            }
        }

        public static string PleaseWait
        {
            get
            {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }

        public static string Position
        {
            get
            {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }

        public static string PossibleReasons
        {
            get
            {
                return ResourceManager.GetString("PossibleReasons", resourceCulture);
            }
        }

        public static string PreparingDocument
        {
            get
            {
                return ResourceManager.GetString("PreparingDocument", resourceCulture);
            }
        }

        public static string PreparingPages
        {
            get
            {
                return ResourceManager.GetString("PreparingPages", resourceCulture);
            }
        }

        public static string PrintSave
        {
            get
            {
                return ResourceManager.GetString("PrintSave", resourceCulture);
            }
        }

        public static string Proceed
        {
            get
            {
                return ResourceManager.GetString("Proceed", resourceCulture);
            }
        }

        public static string Producer
        {
            get
            {
                return ResourceManager.GetString("Producer", resourceCulture);
            }
        }

        public static string ProfilCode
        {
            get
            {
                return ResourceManager.GetString("ProfilCode", resourceCulture);
            }
        }

        public static string Progress
        {
            get
            {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }

        public static string Properties
        {
            get
            {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }

        public static string Property
        {
            get
            {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }

        public static string PushToCloud
        {
            get
            {
                return ResourceManager.GetString("PushToCloud", resourceCulture);
            }
        }

        public static string PvModules
        {
            get
            {
                return ResourceManager.GetString("PvModules", resourceCulture);
            }
        }

        public static string QuestionCaption
        {
            get
            {
                return ResourceManager.GetString("QuestionCaption", resourceCulture);
            }
        }

        public static string ReadingAutotests
        {
            get
            {
                return ResourceManager.GetString("ReadingAutotests", resourceCulture);
            }
        }

        public static string ReadingInstrumentData
        {
            get
            {
                return ResourceManager.GetString("ReadingInstrumentData", resourceCulture);
            }
        }

        public static string ReadingMeasurements
        {
            get
            {
                return ResourceManager.GetString("ReadingMeasurements", resourceCulture);
            }
        }

        public static string ReadingProjectList
        {
            get
            {
                return ResourceManager.GetString("ReadingProjectList", resourceCulture);
            }
        }

        public static string ReadInstrumentInfo
        {
            get
            {
                return ResourceManager.GetString("ReadInstrumentInfo", resourceCulture);
            }
        }

        public static string Recreate
        {
            get
            {
                return ResourceManager.GetString("Recreate", resourceCulture);
            }
        }

        public static string RegionSettings
        {
            get
            {
                return ResourceManager.GetString("RegionSettings", resourceCulture);
            }
        }

        public static string RepairingCode
        {
            get
            {
                return ResourceManager.GetString("RepairingCode", resourceCulture);
            }
        }

        public static string Repeat
        {
            get
            {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }

        public static string RepeatSetting
        {
            get
            {
                return ResourceManager.GetString("RepeatSetting", resourceCulture);
            }
        }

        public static string ReportCreating
        {
            get
            {
                return ResourceManager.GetString("ReportCreating", resourceCulture);
            }
        }

        public static string ReportDemoText
        {
            get
            {
                return ResourceManager.GetString("ReportDemoText", resourceCulture);
            }
        }

        public static string ReportExists
        {
            get
            {
                return ResourceManager.GetString("ReportExists", resourceCulture);
            }
        }

        public static string ReportFileName
        {
            get
            {
                return ResourceManager.GetString("ReportFileName", resourceCulture);
            }
        }

        public static string ReportModified
        {
            get
            {
                return ResourceManager.GetString("ReportModified", resourceCulture);
            }
        }

        /// <summary>
        /// ReportName and the numbered ReportName1 to ReportName6 are seven independent keys, and
        /// the digit is part of each key string. Code that needs one by number must either pick the
        /// property or pass a built key, for example "ReportName" + 3 giving "ReportName3", to
        /// ResourceManager.GetString with Culture, which uses the same lookup and culture.
        /// </summary>
        public static string ReportName
        {
            get
            {
                return ResourceManager.GetString("ReportName", resourceCulture);
            }
        }

        public static string ReportName1
        {
            get
            {
                return ResourceManager.GetString("ReportName1", resourceCulture);
            }
        }

        public static string ReportName2
        {
            get
            {
                return ResourceManager.GetString("ReportName2", resourceCulture);
            }
        }

        public static string ReportName3
        {
            get
            {
                return ResourceManager.GetString("ReportName3", resourceCulture);
            }
        }

        public static string ReportName4
        {
            get
            {
                return ResourceManager.GetString("ReportName4", resourceCulture);
            }
        }

        public static string ReportName5
        {
            get
            {
                return ResourceManager.GetString("ReportName5", resourceCulture);
            }
        }

        public static string ReportName6
        {
            get
            {
                return ResourceManager.GetString("ReportName6", resourceCulture);
            }
        }

        public static string ReportNameEx
        {
            get
            {
                return ResourceManager.GetString("ReportNameEx", resourceCulture);
            }
        }

        public static string ReportNameLPS
        {
            get
            {
                return ResourceManager.GetString("ReportNameLPS", resourceCulture);
            }
        }

        /// <summary>
        /// ReportNameLPSAll shares the ReportNameLPS prefix but is its own key; lookup matches
        /// whole names and never prefixes.
        /// </summary>
        public static string ReportNameLPSAll
        {
            get
            {
                return ResourceManager.GetString("ReportNameLPSAll", resourceCulture);
            }
        }

        public static string ReportNameMPE
        {
            get
            {
                return ResourceManager.GetString("ReportNameMPE", resourceCulture);
            }
        }

        public static string ReportTemplateFiles
        {
            get
            {
                return ResourceManager.GetString("ReportTemplateFiles", resourceCulture);
            }
        }

        public static string ResolvingConflict
        {
            get
            {
                return ResourceManager.GetString("ResolvingConflict", resourceCulture);
            }
        }

        public static string Result
        {
            get
            {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }

        public static string Results
        {
            get
            {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }

        public static string ResultScreen
        {
            get
            {
                return ResourceManager.GetString("ResultScreen", resourceCulture);
            }
        }

        public static string Retestdate
        {
            get
            {
                return ResourceManager.GetString("Retestdate", resourceCulture);
            }
        }

        public static string RetestPeriod
        {
            get
            {
                return ResourceManager.GetString("RetestPeriod", resourceCulture);
            }
        }

        public static string RowCount
        {
            get
            {
                return ResourceManager.GetString("RowCount", resourceCulture);
            }
        }

        public static string RS232PC
        {
            get
            {
                return ResourceManager.GetString("RS232PC", resourceCulture);
            }
        }

        public static string Save
        {
            get
            {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string SearchingForFirmware
        {
            get
            {
                return ResourceManager.GetString("SearchingForFirmware", resourceCulture);
            }
        }

        public static string SelectDestinationFolder
        {
            get
            {
                return ResourceManager.GetString("SelectDestinationFolder", resourceCulture);
            }
        }

        public static string SelectFolder
        {
            get
            {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled SemmiColon, the same as the property; an entry spelled SemiColon in
        /// the resource file would not be found, and this getter would return null.
        /// </summary>
        public static string SemmiColon
        {
            get
            {
                return ResourceManager.GetString("SemmiColon", resourceCulture);
            }
        }

        public static string Send
        {
            get
            {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }

        public static string SendingDataToInstrument
        {
            get
            {
                return ResourceManager.GetString("SendingDataToInstrument", resourceCulture);
            }
        }

        public static string SequenceComment
        {
            get
            {
                return ResourceManager.GetString("SequenceComment", resourceCulture);
            }
        }

        public static string Serial
        {
            get
            {
                return ResourceManager.GetString("Serial", resourceCulture);
            }
        }

        /// <summary>
        /// Serial, SerialNo and SerialNumber are three keys, as are CalDate and CalibrationDate.
        /// The resource set may hold different texts for each, and editing one leaves the others
        /// unchanged.
        /// </summary>
        public static string SerialNo
        {
            get
            {
                return ResourceManager.GetString("SerialNo", resourceCulture);
            }
        }

        public static string SerialNumber
        {
            get
            {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }

        public static string SettingsCaption
        {
            get
            {
                return ResourceManager.GetString("SettingsCaption", resourceCulture);
            }
        }

        public static string Shop
        {
            get
            {
                return ResourceManager.GetString("Shop", resourceCulture);
            }
        }

        public static string Shortcut
        {
            get
            {
                return ResourceManager.GetString("Shortcut", resourceCulture);
            }
        }

        public static string ShowAll
        {
            get
            {
                return ResourceManager.GetString("ShowAll", resourceCulture);
            }
        }

        public static string ShowFiltered
        {
            get
            {
                return ResourceManager.GetString("ShowFiltered", resourceCulture);
            }
        }

        public static string ShowPicture
        {
            get
            {
                return ResourceManager.GetString("ShowPicture", resourceCulture);
            }
        }

        public static string ShowResultAndSubResults
        {
            get
            {
                return ResourceManager.GetString("ShowResultAndSubResults", resourceCulture);
            }
        }

        public static string ShowTextAndOrWarning
        {
            get
            {
                return ResourceManager.GetString("ShowTextAndOrWarning", resourceCulture);
            }
        }

        public static string ShowWarningIcon
        {
            get
            {
                return ResourceManager.GetString("ShowWarningIcon", resourceCulture);
            }
        }

        public static string Signature
        {
            get
            {
                return ResourceManager.GetString("Signature", resourceCulture);
            }
        }

        public static string SignatureInserted
        {
            get
            {
                return ResourceManager.GetString("SignatureInserted", resourceCulture);
            }
        }

        public static string Singletest
        {
            get
            {
                return ResourceManager.GetString("Singletest", resourceCulture);
            }
        }

        public static string Singletests
        {
            get
            {
                return ResourceManager.GetString("Singletests", resourceCulture);
            }
        }

        public static string Skip
        {
            get
            {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }

        /// <summary>
        /// SplashScreen has no prefix and is a separate entry from MivatorSplashScreen,
        /// TelverenSplashScreen and the other prefixed bitmaps. Reading it never falls back to one
        /// of them, because fallback runs across cultures for the same key, not across keys.
        /// </summary>
        public static Bitmap SplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("SplashScreen", resourceCulture);
            }
        }

        public static string Staircase
        {
            get
            {
                return ResourceManager.GetString("Staircase", resourceCulture);
            }
        }

        public static string Start
        {
            get
            {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        public static string State
        {
            get
            {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }

        public static string Status
        {
            get
            {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        public static string StepCount
        {
            get
            {
                return ResourceManager.GetString("StepCount", resourceCulture);
            }
        }

        public static string Stop
        {
            get
            {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }

        public static string Storing
        {
            get
            {
                return ResourceManager.GetString("Storing", resourceCulture);
            }
        }

        public static string StoringAutotests
        {
            get
            {
                return ResourceManager.GetString("StoringAutotests", resourceCulture);
            }
        }

        public static string StoringInstrumentData
        {
            get
            {
                return ResourceManager.GetString("StoringInstrumentData", resourceCulture);
            }
        }

        public static string StoringMeasurements
        {
            get
            {
                return ResourceManager.GetString("StoringMeasurements", resourceCulture);
            }
        }

        public static string StructureComment
        {
            get
            {
                return ResourceManager.GetString("StructureComment", resourceCulture);
            }
        }

        public static string StructureName
        {
            get
            {
                return ResourceManager.GetString("StructureName", resourceCulture);
            }
        }

        public static string StructurePath
        {
            get
            {
                return ResourceManager.GetString("StructurePath", resourceCulture);
            }
        }

        public static string Subresult
        {
            get
            {
                return ResourceManager.GetString("Subresult", resourceCulture);
            }
        }

        public static string Subresults
        {
            get
            {
                return ResourceManager.GetString("Subresults", resourceCulture);
            }
        }

        public static string SwitchChannels
        {
            get
            {
                return ResourceManager.GetString("SwitchChannels", resourceCulture);
            }
        }

        public static string SynchronizeLic
        {
            get
            {
                return ResourceManager.GetString("SynchronizeLic", resourceCulture);
            }
        }

        public static string SyncPending
        {
            get
            {
                return ResourceManager.GetString("SyncPending", resourceCulture);
            }
        }

        public static string Template
        {
            get
            {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }

        public static string TemplateModified
        {
            get
            {
                return ResourceManager.GetString("TemplateModified", resourceCulture);
            }
        }

        public static string TemplateWasModified
        {
            get
            {
                return ResourceManager.GetString("TemplateWasModified", resourceCulture);
            }
        }

        public static string Testdate
        {
            get
            {
                return ResourceManager.GetString("Testdate", resourceCulture);
            }
        }

        public static string Testsite
        {
            get
            {
                return ResourceManager.GetString("Testsite", resourceCulture);
            }
        }

        public static string TestStandard
        {
            get
            {
                return ResourceManager.GetString("TestStandard", resourceCulture);
            }
        }

        public static string Text
        {
            get
            {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }

        public static string Toilet
        {
            get
            {
                return ResourceManager.GetString("Toilet", resourceCulture);
            }
        }

        public static string TopLevelOnly
        {
            get
            {
                return ResourceManager.GetString("TopLevelOnly", resourceCulture);
            }
        }

        public static string TouchPretestDisabled
        {
            get
            {
                return ResourceManager.GetString("TouchPretestDisabled", resourceCulture);
            }
        }

        public static string True
        {
            get
            {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }

        /// <summary>
        /// Inside this class, an expression such as Type.GetType(...) binds to this string property
        /// rather than to System.Type. Type positions such as typeof(Resources) in the manager
        /// construction still resolve to the type and are unaffected.
        /// </summary>
        public static string Type
        {
            get
            {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        public static string Undefined
        {
            get
            {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }

        public static Icon ValrinixHome
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ValrinixHome", resourceCulture);
            }
        }

        /// <summary>
        /// Icon and Bitmap both implement IDisposable. Each getter hands its result to the caller
        /// and keeps no reference, so this class never disposes anything it returns.
        /// </summary>
        public static Bitmap ValrinixSplashScreen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ValrinixSplashScreen", resourceCulture);
            }
        }

        public static string UnsupportedVersion
        {
            get
            {
                return ResourceManager.GetString("UnsupportedVersion", resourceCulture);
            }
        }

        public static string UpdateFirmware
        {
            get
            {
                return ResourceManager.GetString("UpdateFirmware", resourceCulture);
            }
        }

        public static string UploadAutotest
        {
            get
            {
                return ResourceManager.GetString("UploadAutotest", resourceCulture);
            }
        }

        public static string UploadComplete
        {
            get
            {
                return ResourceManager.GetString("UploadComplete", resourceCulture);
            }
        }

        public static string UploadCustomList
        {
            get
            {
                return ResourceManager.GetString("UploadCustomList", resourceCulture);
            }
        }

        public static string UploadData
        {
            get
            {
                return ResourceManager.GetString("UploadData", resourceCulture);
            }
        }

        public static string Uploading
        {
            get
            {
                return ResourceManager.GetString("Uploading", resourceCulture);
            }
        }

        public static string UploadingCustomList
        {
            get
            {
                return ResourceManager.GetString("UploadingCustomList", resourceCulture);
            }
        }

        public static string UploadingProject
        {
            get
            {
                return ResourceManager.GetString("UploadingProject", resourceCulture);
            }
        }

        public static string UpToDate
        {
            get
            {
                return ResourceManager.GetString("UpToDate", resourceCulture);
            }
        }

        public static string USB
        {
            get
            {
                return ResourceManager.GetString("USB", resourceCulture);
            }
        }

        public static string User
        {
            get
            {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        public static string UserActionRequired
        {
            get
            {
                return ResourceManager.GetString("UserActionRequired", resourceCulture);
            }
        }

        public static string Value
        {
            get
            {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        public static string VersionConflict
        {
            get
            {
                return ResourceManager.GetString("VersionConflict", resourceCulture);
            }
        }

        public static string VirtualInstrument
        {
            get
            {
                return ResourceManager.GetString("VirtualInstrument", resourceCulture);
            }
        }

        public static string Visual
        {
            get
            {
                return ResourceManager.GetString("Visual", resourceCulture);
            }
        }

        public static string VisualInspections
        {
            get
            {
                return ResourceManager.GetString("VisualInspections", resourceCulture);
            }
        }

        public static string WaitInputMode
        {
            get
            {
                return ResourceManager.GetString("WaitInputMode", resourceCulture);
            }
        }

        public static string Warning
        {
            get
            {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string WarningCaption
        {
            get
            {
                return ResourceManager.GetString("WarningCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Although its name mentions an icon, WarningIcon is read with GetString and typed as
        /// string. If the entry under this key held an image, GetString would throw
        /// InvalidOperationException instead of returning it.
        /// </summary>
        public static string WarningIcon
        {
            get
            {
                return ResourceManager.GetString("WarningIcon", resourceCulture);
            }
        }

        public static string WarningPermissions
        {
            get
            {
                return ResourceManager.GetString("WarningPermissions", resourceCulture);
            }
        }

        public static string Watermark
        {
            get
            {
                return ResourceManager.GetString("Watermark", resourceCulture);
            }
        }

        public static string Workshop
        {
            get
            {
                return ResourceManager.GetString("Workshop", resourceCulture);
            }
        }

        public static string YearOfProduction
        {
            get
            {
                return ResourceManager.GetString("YearOfProduction", resourceCulture);
            }
        }

        public static string Yes
        {
            get
            {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        /// <summary>
        /// Each confirmation text is returned as a single string. If an entry holds
        /// composite-format placeholders, filling them is up to the caller through string.Format,
        /// which throws FormatException on malformed braces.
        /// </summary>
        public static string ClearLocalContactsConfirmation
        {
            get
            {
                return ResourceManager.GetString("ClearLocalContactsConfirmation", resourceCulture);
            }
        }

        public static string OverwriteContactsInCloudConfirmation
        {
            get
            {
                return ResourceManager.GetString("OverwriteContactsInCloudConfirmation", resourceCulture);
            }
        }

        public static string SynchingClientData
        {
            get
            {
                return ResourceManager.GetString("SynchingClientData", resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter above, this runs GetString on each read. With Culture left null, the
        /// text follows the UI culture of whichever thread reads it, so a background thread with a
        /// different CurrentUICulture can get different text than the UI thread.
        /// </summary>
        public static string Working
        {
            get
            {
                return ResourceManager.GetString("Working", resourceCulture);
            }
        }
    }
}
