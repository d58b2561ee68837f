using MandantenAdministrator.Database.Extensions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

/// <summary>
/// Checks the Rewe extensions against offline SMO servers of chosen versions, where an attempt to
/// query the server surfaces as DisconnectedConnectionException.
/// </summary>
public class ServerExtensionsTests
{
    /// <summary>
    /// Builds a server that reports the given major version without ever connecting.
    /// </summary>
    static Server OfflineServer(int major)
    {
        var server = new Server(new ServerConnection { ServerVersion = new ServerVersion(major, 0) });
        ((ISfcHasConnection)server).ConnectionContext.Mode = SfcConnectionContextMode.Offline;
        return server;
    }

    [Fact]
    public void SetDefaultReweInitFields_loads_the_system_flag()
    {
        var server = OfflineServer(16);
        server.SetDefaultReweInitFields();
        Assert.True(server.GetDefaultInitFields(typeof(Table)).Contains("IsSystemObject"));
    }

    [Fact]
    public void PrefetchReweObjects_prefetches_only_after_2014()
    {
        // Major 12 (SQL Server 2014) must finish without a query, while 13 must try one and throw.
        new Database(OfflineServer(12), "Mandant").PrefetchReweObjects();
        Assert.Throws<DisconnectedConnectionException>(() => new Database(OfflineServer(13), "Mandant").PrefetchReweObjects());
    }
}
