/*
 * Exception with a fixed authentication-failure message; the optional inner exception holds the
 * underlying cause.
 */
using System;

namespace RenreNex
{
    public class AuthenticationException : Exception
    {
        public AuthenticationException() : this(null)
        { }

        public AuthenticationException(Exception innerException)
            : base("Could not authenticate with the server!", innerException)
        { }
    }
}
