using System;
using System.Text;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Common information items with a simulator.cfg file entry - may be an AddOn,
    /// SimObjects.cfg entry, etc.
    /// </summary>
    public class SimContentConfigItem
    {
        /// <summary>
        /// Name of a simcontent library or container  such as entry.187, entry001, etc.
        /// </summary>
        public string entry;
        public string title;
        public string path;
        public bool enabled;
        public string supplier { get; private set; }

        /// <summary>
        /// Text matches the rule checked in isValid.
        /// </summary>
        public const string ValidationErrorReason = "Path must have a value, it cannot be null, empty or white space.";

        /// <summary>
        /// Normal constructor as not all fields may be populated by some parsers.
        /// </summary>
        public SimContentConfigItem(string supplier)
        {
            // Leaves enabled false; only an ACTIVE=TRUE line turns it on.
            this.supplier = supplier;
        }

        public SimContentConfigItem(string supplier, string title, string path)
        {
            this.supplier = supplier;
            this.title = title;
            this.path = path;
            // Items built from a manifest have no ACTIVE flag, so they start enabled.
            enabled = true;
        }

        /// <summary>
        /// The title part is left out when the title is blank. Example: title "X", supplier "f.cfg"
        /// gives "For add-on: 'X', referenced in simulator file 'f.cfg'".
        /// </summary>
        public string MakeDescription()
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(title))
            {
                sb.Append("For add-on: '");
                sb.Append(title);
                sb.Append("', ");
            }
            sb.Append("referenced in simulator file '");
            sb.Append(supplier);
            sb.Append("'");
            return sb.ToString();
        }

        public override string ToString()
        {
            return String.Format("PELRENIX.Simulator.Objects.SimContentConfigItem entry:{0}, title:{1}, path:{2}, enabled:{3}, supplier:{4}",
                                 entry, title, path, enabled, supplier);
        }

        public bool isValid()
        {
            return !string.IsNullOrWhiteSpace(path);
        }

    }  // End of SimContentConfigItem class
} // End of PELRENIX.Simulator.Objects namespace
