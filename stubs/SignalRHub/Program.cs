// Stand-in for the SignalR 2 hub server that the ElveTia client components connect to.
// Usage: dotnet run --project stubs/SignalRHub [-- http://127.0.0.1:8085]
using SignalRHub;

var url = args.Length > 0 ? args[0] : "http://127.0.0.1:8085";
var app = HubServer.Build(url);
Console.WriteLine("SignalR hub stand-in listening on " + url + " (hubs: " + string.Join(", ", HubServer.HubNames) + ")");
app.Run();
