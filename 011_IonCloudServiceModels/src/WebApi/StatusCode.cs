namespace Ion.Cloud.Service.Models.WebApi
{
    /// <summary>
    /// Errors are the negated HTTP codes, e.g. 404 gives -404; Success is 0, other failures -1.
    /// </summary>
    public enum StatusCode
    {
        Success = 0,
        UnknownError = -1,
        ClientError = -400,
        AuthError = -401,
        StorageQuotaExceededError = -402,
        PermissionError = -403,
        ResourceNotFoundError = -404,
    }
}
