namespace Manager.Util
{
    /// <summary>
    /// Row of a tree data source: ID and PID tie it to its parent row ("-1" for a root), Name is
    /// the text shown and Value the object the row stands for.
    /// </summary>
    public class TNodeNameValuePair
    {
        public TNodeNameValuePair(string id, string pid, string name, object value)
        {
            ID = id;
            PID = pid;
            Name = name;
            Value = value;
        }

        public string ID { get; set; }

        public string PID { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
