/*
 * Lock token returned by the lock calls, with its lifetime and expiry time.
 */
using System;
namespace Ion.Cloud.Service.Models.WebApi
{
    public class LockToken
    {
        public string Token { get; set; }
        public int ExpiresIn { get; set; }
        public DateTime DateExpires { get; set; }
    }
}
