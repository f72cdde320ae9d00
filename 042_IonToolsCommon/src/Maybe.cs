namespace Ion.Tools.Common
{
    /// <summary>
    /// A value that may be missing: Some(value) has one, None has none.
    /// </summary>
    public struct Maybe<TValue>
    {
        private readonly TValue value;

        private Maybe(TValue value)
        {
            this.value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public TValue Value => HasValue ? value : throw new System.InvalidOperationException("Maybe has no value.");

        public static Maybe<TValue> Some(TValue value)
        {
            return new Maybe<TValue>(value);
        }

        public static Maybe<TValue> None => default(Maybe<TValue>);
    }
}
