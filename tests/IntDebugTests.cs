using System;
using Xunit;
using Xunit.Abstractions;
namespace HrBLL.Tests
{
    public class IntDebugTests
    {
        private readonly ITestOutputHelper _out;
        public IntDebugTests(ITestOutputHelper o) { _out = o; }
        [Fact]
        public void Ldaps()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 636); l.Start();
            try {
                var opt = new Novell.Directory.Ldap.LdapConnectionOptions(); opt.UseSsl();
                using (var c = new Novell.Directory.Ldap.LdapConnection(opt)) { c.Connect("127.0.0.1", 636); c.Bind("cn=svc,dc=example,dc=test", "x"); }
            } catch (Exception e) { _out.WriteLine(e.ToString()); }
            _out.WriteLine("pending=" + l.Pending());
            l.Stop();
        }
    }
}
