/*
 * An unset Content.OwningType reads as my, the zero value.
 */
namespace Ion.Cloud.Service.Models.WebApi
{
    public enum OwningType
    {
        my,
        shared,
        joined,
    }
}
