/*
 * Supplies an HttpClient for a name the caller passes; implementations decide how the name maps to
 * a client.
 */
using System.Net.Http;

namespace Ion.Cloud.Service.Models.HttpResolver
{
    public interface IHttpResolver
    {
        HttpClient CreateClient(string name);
    }
}
