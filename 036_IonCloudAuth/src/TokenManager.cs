/*
 * Stores the current token behind a lock, so each single read or write is serialized; a read
 * followed by a write is two separate locked steps.
 */
using Ion.Cloud.Auth.Models;

namespace Ion.Cloud.Auth;

public class TokenManager
{
    private readonly object _lock = new ();

    private MscToken _tokenHolder;
    internal MscToken GetMscTokenPersistent()
    {
        lock (_lock)
        {
            return _tokenHolder;
        }
    }
    internal void SetMscTokenPersistent(MscToken token)
    {
        lock (_lock)
        {
            _tokenHolder = token;
        }
    }
}
