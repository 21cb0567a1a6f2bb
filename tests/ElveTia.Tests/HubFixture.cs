using Microsoft.AspNetCore.Builder;
using SignalRHub;
using Xunit;

namespace ElveTia.Tests
{
    /// <summary>Runs the hub stand-in on a free loopback port for the tests of one class.</summary>
    public sealed class HubFixture : IAsyncLifetime
    {
        private WebApplication app;
        public string HostUrl { get; private set; } = "";

        public async Task InitializeAsync()
        {
            app = HubServer.Build("http://127.0.0.1:0");
            await app.StartAsync();
            HostUrl = app.Urls.First();
        }

        public async Task DisposeAsync() => await app.DisposeAsync();

        /// <summary>A task that completes with the first value passed to the handler it hands out.</summary>
        public static (Task<T> Task, Action<T> Handler) Next<T>()
        {
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            return (tcs.Task, value => tcs.TrySetResult(value));
        }

        public static async Task<T> Within<T>(Task<T> task, int seconds = 15)
        {
            if (await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(seconds))) != task)
                throw new TimeoutException();
            return await task;
        }
    }
}
