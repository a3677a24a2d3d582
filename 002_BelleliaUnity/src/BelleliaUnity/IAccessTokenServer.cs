/*
 * Issuer, key and token lifetime that a token server reports.
 */
using System;

namespace BelleliaUnity
{
    public interface IAccessTokenServer
    {
        string Issuer { get; }
        string Key { get; }
        TimeSpan ExpirationTimeSpan { get; }
    }
}
