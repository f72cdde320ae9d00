namespace CommonControls.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The day (round-trip date text) the firmware-update alert was last shown, by instrument
        /// serial number.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::CommonControls.Properties.StringDictionarySetting FwUpdateCollection {
            get {
                if (this["FwUpdateCollection"] == null) {
                    this["FwUpdateCollection"] = new global::CommonControls.Properties.StringDictionarySetting();
                }
                return ((global::CommonControls.Properties.StringDictionarySetting)(this["FwUpdateCollection"]));
            }
            set {
                this["FwUpdateCollection"] = value;
            }
        }
    }
    
    /// <summary>
    /// A string-to-string dictionary that the settings store can write as XML.
    /// </summary>
    public class StringDictionarySetting : global::System.Collections.Generic.Dictionary<string, string>, global::System.Xml.Serialization.IXmlSerializable {
        
        public global::System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
        
        public void ReadXml(global::System.Xml.XmlReader reader) {
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty) {
                return;
            }
            while (reader.NodeType != global::System.Xml.XmlNodeType.EndElement) {
                if (reader.NodeType == global::System.Xml.XmlNodeType.Element && reader.Name == "Item") {
                    this[reader.GetAttribute("Key")] = reader.GetAttribute("Value");
                }
                reader.Read();
            }
            reader.ReadEndElement();
        }
        
        public void WriteXml(global::System.Xml.XmlWriter writer) {
            foreach (var pair in this) {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Key", pair.Key);
                writer.WriteAttributeString("Value", pair.Value);
                writer.WriteEndElement();
            }
        }
    }
}
