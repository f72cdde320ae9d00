/*
 * Generic wrapper pairing an outcome status with a value; the parameterless constructor leaves
 * Status null and Value at its default.
 */
namespace Ion.Cloud.Service.Models.WebApi
{
    public class IonResult<T>
    {
        public IonStatus Status { get; set; }
        public T Value { get; set; }
        public IonResult()
        {
        }
        
        public IonResult(IonStatus status, T value)
        {
            Status = status;
            Value = value;
        } 
    }
}
