// Stand-in for the web services GallaZa talks to (Google's Places and Geocoding web API and the
// socket.io route server), for running GallaZa on this machine.
var port = int.TryParse(Environment.GetEnvironmentVariable("GALLAZA_SERVERS_PORT"), out var p) ? p : 5080;
var app = await GallaZa.Servers.StandInServers.StartAsync(port);
await app.WaitForShutdownAsync();
