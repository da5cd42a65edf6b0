using System;
using System.Net;

namespace penmapcore.net
{
    /// <summary>
    /// Fetches an NTRIP caster's source table; throws on a network error (area #17).
    /// </summary>
    public class Internet
    {
        public SourceTable GetSourceTable(string host, string port, string mountpoint, string user, string password)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A caster's host and port; IPTarget is the endpoint they resolve to, null if none (area #17).
    /// </summary>
    public class CasterHost
    {
        public string Host;
        public string Port;

        public CasterHost(string host, string port)
        {
            Host = host;
            Port = port;
        }

        public IPEndPoint IPTarget
        {
            get { throw new NotImplementedException(); }
        }
    }
}
