/*
 * Exposes an X.509 certificate, which may be null.
 */
using System.Security.Cryptography.X509Certificates;

namespace ZENVAREL.Services;

public interface ISignature
{
    X509Certificate? Certificate { get; }
}
