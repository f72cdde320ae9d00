namespace Manager.Util
{
    /// <summary>
    /// Event data that carries one value, for example the new state of a Modified flag.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
