// Two entity-list subscribers against the SignalR hub (stand-in: stubs/SignalRHub); one reports a
// change of the "Customer" list and the other receives it.
// Usage: dotnet run --project examples/LiveRefresh [-- http://127.0.0.1:8085]
using ElveTia;

var hostUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8085";
const string entity = "Customer";
const string apiGuid = "live-refresh-example";

// The count is one per subscriber, and each LoggedIn handler signals it once.
var loggedIn = new CountdownEvent(2);
// TrySetResult lets the first subscriber that is notified win. Later notifications, including one
// to the editor itself, do not throw.
var received = new TaskCompletionSource<string>();

ClientComponent_EntityListChanged Subscriber(string name)
{
    var component = new ClientComponent_EntityListChanged
    {
        HostUrl = hostUrl,
        API_GUID = apiGuid,
        EntityName = entity,
        NameAsSubscriber = name,
    };
    component.ConnectionStateChanged += (s, e) => Console.WriteLine($"{name}: {e.StateChangeObj.OldState} -> {e.StateChangeObj.NewState}");
    component.LoggedIn += (s, e) => { Console.WriteLine($"{name}: logged in as {e.SenderId}"); loggedIn.Signal(); };
    component.EntityListChanged += (s, e) => received.TrySetResult(name);
    return component;
}

var editor = Subscriber("Editor");
var viewer = Subscriber("Viewer");
await editor.Connect();
await viewer.Connect();
// This blocks for up to 15 seconds. If not both subscribers logged in, the program exits with 1.
if (!loggedIn.Wait(TimeSpan.FromSeconds(15)))
{
    Console.WriteLine("No hub answered at " + hostUrl + "; start it with: dotnet run --project stubs/SignalRHub");
    return 1;
}

Console.WriteLine($"Editor: reporting a change of the {entity} list");
// editor.SenderId is read only after the login wait, once LoggedIn has fired.
await editor.PerformCommand("EntityListChanged", new DataFlowStruct_EntityListChanged
{
    Subscriber = new Subscriber_EntityListChanged
    {
        SenderId = editor.SenderId,
        Guid = apiGuid,
        SenderFriendlyName = "Editor",
        SenderLongName = "Editor",
        SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged { EntityName = entity, Guid = apiGuid },
    },
    CommandName = "EntityListChanged",
    Message = "EntityListChanged",
    CreationDate = DateTime.Now,
});

// The program waits 10 seconds for any subscriber to receive the change.
var done = await Task.WhenAny(received.Task, Task.Delay(TimeSpan.FromSeconds(10)));
Console.WriteLine(done == received.Task
    ? $"{received.Task.Result}: {entity} list changed, refreshing"
    : "Viewer: no change arrived");
await editor.Logout();
editor.Connection.Stop();
viewer.Connection.Stop();
// The exit code is 0 only when a change notification arrived.
return done == received.Task ? 0 : 1;
