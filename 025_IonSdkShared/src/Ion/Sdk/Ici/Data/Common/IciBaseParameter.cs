namespace Ion.Sdk.Ici.Data.Common
{
    /// <summary>
    /// A parameter of a structure object or measurement, named by its data display id.
    /// </summary>
    public abstract class IciBaseParameter
    {
        protected IciBaseParameter(int parameterId)
        {
            ParameterId = parameterId;
        }

        public int ParameterId { get; set; }

        public abstract bool HasValue { get; }
    }
}
