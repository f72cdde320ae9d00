/*
 * Holds one attachment of a wizard object as four independent values: an icon image, a path, a
 * picture string and a comment. No property checks, converts or links its input to the others, and
 * nothing is raised when a value changes.
 */
using System.Drawing;

namespace WData
{
    public class WizardAttachement
    {
        private Image icon;
        private string path;
        private string picture;
        private string comment;

        public WizardAttachement()
        {

        }

        /// <summary>
        /// Sets only Picture from the given string. Icon, Path and Comment stay null until
        /// assigned.
        /// </summary>
        public WizardAttachement(string wizattach) : this()
        {
            this.picture = wizattach;
        }

        public Image Icon
        {
            get
            {
                return icon;
            }

            set
            {
                icon = value;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }

            set
            {
                path = value;
            }
        }

        public string Picture
        {
            get
            {
                return picture;
            }

            set
            {
                picture = value;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }

            set
            {
                comment = value;
            }
        }
    }
}
