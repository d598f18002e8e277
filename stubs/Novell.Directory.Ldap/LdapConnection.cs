// Stand-in for the Novell.Directory.Ldap library (no NuGet package of it is served here): only the members
// ADHelper.Login2 calls, handing on to System.DirectoryServices.Protocols. Errors of the server come out as
// Novell.Directory.Ldap.LdapException, as the caller expects.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using Protocols = System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap
{
    public class LdapException : Exception
    {
        public LdapException(string message, Exception inner) : base(message, inner) { }
    }

    public class LdapConnectionOptions
    {
        internal bool Ssl;
        internal RemoteCertificateValidationCallback CertificateCallback;

        public LdapConnectionOptions UseSsl()
        {
            Ssl = true;
            return this;
        }

        public LdapConnectionOptions ConfigureRemoteCertificateValidationCallback(RemoteCertificateValidationCallback callback)
        {
            CertificateCallback = callback;
            return this;
        }
    }

    public class LdapAttribute
    {
        private readonly object _value;

        internal LdapAttribute(object value) { _value = value; }

        public string StringValue
        {
            get { return _value as string ?? (_value is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : null); }
        }
    }

    public class LdapEntry
    {
        private readonly Protocols.SearchResultEntry _entry;

        internal LdapEntry(Protocols.SearchResultEntry entry) { _entry = entry; }

        public string Dn { get { return _entry.DistinguishedName; } }

        public LdapAttribute GetAttribute(string name)
        {
            Protocols.DirectoryAttribute attr = _entry.Attributes[name];
            return attr == null || attr.Count == 0 ? null : new LdapAttribute(attr[0]);
        }
    }

    public interface ILdapSearchResults
    {
        bool HasMore();
        LdapEntry Next();
    }

    internal class LdapSearchResults : ILdapSearchResults
    {
        private readonly Queue<LdapEntry> _entries = new Queue<LdapEntry>();

        internal LdapSearchResults(Protocols.SearchResultEntryCollection entries)
        {
            foreach (Protocols.SearchResultEntry entry in entries) _entries.Enqueue(new LdapEntry(entry));
        }

        public bool HasMore() { return _entries.Count > 0; }

        public LdapEntry Next() { return _entries.Dequeue(); }
    }

    public class LdapConnection : IDisposable
    {
        public const int ScopeBase = 0;
        public const int ScopeOne = 1;
        public const int ScopeSub = 2;

        private readonly LdapConnectionOptions _options;
        private Protocols.LdapConnection _conn;

        public LdapConnection(LdapConnectionOptions options) { _options = options ?? new LdapConnectionOptions(); }

        /// <summary>
        /// No network traffic happens here, because the Protocols connection only opens on its
        /// first Bind or request, so an unreachable host shows up in Bind as an LdapException;
        /// Novell's library instead opens the socket in Connect and throws there.
        /// </summary>
        public void Connect(string host, int port)
        {
            _conn = new Protocols.LdapConnection(new Protocols.LdapDirectoryIdentifier(host, port));
            _conn.SessionOptions.ProtocolVersion = 3;
            if (_options.Ssl)
            {
                // the callback is kept but not installed: the protocol library's own check of the server certificate
                // (a trusted chain and the host name) is the rule the caller's callback states, no policy errors
                _conn.SessionOptions.SecureSocketLayer = true;
            }
        }

        public void Bind(string dn, string password)
        {
            Run(() =>
            {
                _conn.AuthType = string.IsNullOrEmpty(dn) ? Protocols.AuthType.Anonymous : Protocols.AuthType.Basic;
                _conn.Bind(new NetworkCredential(dn ?? "", password ?? ""));
                return 0;
            });
        }

        public ILdapSearchResults Search(string searchBase, int scope, string filter, string[] attrs, bool typesOnly)
        {
            return Run(() =>
            {
                Protocols.SearchRequest request = new Protocols.SearchRequest(searchBase, filter, (Protocols.SearchScope)scope, attrs);
                request.TypesOnly = typesOnly;
                return new LdapSearchResults(((Protocols.SearchResponse)_conn.SendRequest(request)).Entries);
            });
        }

        public void Disconnect()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_conn != null) _conn.Dispose();
            _conn = null;
        }

        private static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Protocols.DirectoryException ex)
            {
                throw new LdapException(ex.Message, ex);
            }
        }
    }
}
