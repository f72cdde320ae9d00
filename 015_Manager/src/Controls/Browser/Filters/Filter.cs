/*
 * Holds a named filter expression, read either from a file (the file name without extension
 * becomes the name) or given directly as a name and filter text. IsNew marks a filter whose file
 * has not been written yet; FilterWizard.SaveFilter clears it.
 */
using System.IO;

namespace Manager.Controls.Browser.Filters
{
    public class Filter
    {
        public Filter(string location, bool isNew = false)
        {
            Location = location;
            IsNew = isNew;
            // Reads the file right away, so a missing or unreadable location makes the constructor
            // throw.
            FromLocation();
        }

        public Filter(string name, string filterString, bool isNew = false)
        {
            Name = name;
            FilterString = filterString;
            IsNew = isNew;
        }

        public void FromLocation()
        {
            Name = Path.GetFileNameWithoutExtension(Location);
            FilterString = ReadFilterFile();
        }

        private string ReadFilterFile()
        {
            using (var r = new StreamReader(Location))
            {
                return r.ReadToEnd();
            }
        }

        public string FilterString { get; set; }

        public string Location { get; set; }

        public string Name { get; set; }

        public bool IsNew { get; set; }
    }
}
