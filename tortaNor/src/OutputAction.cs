using System;

namespace _tortaNor
{
    /// <summary>
    /// An action an axis or button can be assigned to: its ID, display name and type ("App",
    /// "DLL", "Exe", "AppCommand" or another type string read from the configuration).
    /// </summary>
    public class OutputAction : ICloneable
    {
        public OutputAction(string ID, string Name, string Type)
        {
            this.ID = ID;
            this.Name = Name;
            this.Type = Type;
        }

        public OutputAction(OutputAction src) : this(src.ID, src.Name, src.Type)
        {
            LocalizedName = src.LocalizedName;
            LocalizedType = src.LocalizedType;
        }

        private string id;
        public string ID { get { return id; } set { id = value; } }
        private string name;
        public string Name { get { return name; } set { name = value; } }
        private string type;
        public string Type { get { return type; } set { type = value; } }
        /// <summary>
        /// Name and Type in the user's language, set by the configuration that lists the action.
        /// </summary>
        private string localizedName;
        public string LocalizedName { get { return localizedName; } set { localizedName = value; } }
        private string localizedType;
        public string LocalizedType { get { return localizedType; } set { localizedType = value; } }

        public override string ToString()
        {
            return LocalizedName != null ? LocalizedName : Name;
        }

        public virtual object Clone()
        {
            return new OutputAction(this);
        }
    }
}
