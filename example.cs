/*
 * Shows, for the SQL Server major version given as the first argument, the Table default init
 * fields and whether prefetching queries the server.
 */
#:project src
using MandantenAdministrator.Database.Extensions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;

// Throws if args is empty or not a number.
var server = new Server(new ServerConnection { ServerVersion = new ServerVersion(int.Parse(args[0]), 0) });
((ISfcHasConnection)server).ConnectionContext.Mode = SfcConnectionContextMode.Offline;
server.SetDefaultReweInitFields();
foreach (var field in server.GetDefaultInitFields(typeof(Table))) Console.WriteLine(field);
try
{
    // While offline, a server query throws instead of connecting.
    new Database(server, "Mandant").PrefetchReweObjects();
    Console.WriteLine("no prefetch");
}
catch (DisconnectedConnectionException)
{
    Console.WriteLine("prefetch asked the server");
}
