namespace Manager
{
    /// <summary>
    /// A value that may be missing; unlike null it tells "no value" from "a null value".
    /// </summary>
    public struct Optional<T>
    {
        public Optional(T value)
        {
            Value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public T Value { get; }
    }
}
