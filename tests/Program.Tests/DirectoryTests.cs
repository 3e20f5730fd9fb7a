/*
 * Checks Device_Exists against a live LDAP server. The test builds a private slapd database in a
 * temporary directory, starts the server on a free loopback port, and asks a native device object
 * whether two entries exist. Exists bridges to the native code for one lookup per call. The
 * finally block stops the server and removes the directory whatever failed earlier.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

// Device_Exists against Debian's slapd, loaded from Data/devices.ldif.
public unsafe class DirectoryTests
{
    static Process Run(string file, string arguments) =>
        Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardError = true });

    static int Exists(int port, string cn)
    {
        CDevice* d = Module1.Device_Construct((CDevice*)Module1.@new(324u));
        fixed (byte* name = Encoding.ASCII.GetBytes($"127.0.0.1:{port}/{cn},dc=example,dc=com\0"))
        {
            Module1.StringAssign((ATL.ObjectHandle*)((int)d + 20), (sbyte*)name);
        }
        int result = Module1.Device_Exists(d);
        Module1.Device_DeletingDestructor(d, 1u);
        return result;
    }

    [Fact]
    public void DeviceExistsOnlyForListedEntries()
    {
        string data = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data");
        string dir = Path.Combine(Path.GetTempPath(), "slapd-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Process slapd = null;
        try
        {
            string conf = Path.Combine(dir, "slapd.conf");
            // The shipped slapd.conf holds the placeholder DBDIR, replaced here so the database
            // lands in this run's own directory.
            File.WriteAllText(conf, File.ReadAllText(Path.Combine(data, "slapd.conf")).Replace("DBDIR", dir));
            Process load = Run("/usr/sbin/slapadd", $"-f {conf} -l {Path.Combine(data, "devices.ldif")}");
            load.WaitForExit();
            Assert.True(load.ExitCode == 0, load.StandardError.ReadToEnd());
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so slapd can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            slapd = Run("/usr/sbin/slapd", $"-f {conf} -h ldap://127.0.0.1:{port}/ -d 0");
            // Polls up to 100 times, 100 ms apart, until slapd accepts a connection; if it never
            // does, the loop just ends and the assertions below fail.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            Assert.Equal(1, Exists(port, "cn=pager1"));
            Assert.Equal(0, Exists(port, "cn=pager2"));
        }
        finally
        {
            slapd?.Kill();
            slapd?.WaitForExit();
            Directory.Delete(dir, true);
        }
    }
}
