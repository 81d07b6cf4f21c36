// Stand-in for the Crestron SIMPL# SDK's Crestron.SimplSharp.Cryptography namespaces (MD5 and the
// certificate types), which no package registry serves. MD5 hands on to
// System.Security.Cryptography.
using System;

namespace Crestron.SimplSharp.Cryptography
{
    public class MD5CryptoServiceProvider
    {
        public byte[] ComputeHash(byte[] buffer, int offset, int count)
        {
            return System.Security.Cryptography.MD5.HashData(new ReadOnlySpan<byte>(buffer, offset, count));
        }
    }
}

namespace Crestron.SimplSharp.Cryptography.X509Certificates
{
    public class X509Certificate2
    {
    }

    public class X509Certificate2Collection
    {
    }
}
