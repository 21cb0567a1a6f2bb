/*
 * Registers data-management services in a dependency-injection container. It scans this assembly
 * for request, notification and stream handler classes, registers them, and adds a
 * reflection-based IMediator that resolves those handlers from the same provider and invokes their
 * Handle methods. Add_DataManagement_Logic must run for mediator dispatch to find any handler.
 * Each repository method registers IDatabase_Repository as transient; if several are called, a
 * single-service resolve returns the last registration.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using GarmeVo;
using System.Reflection;
using System.Runtime.CompilerServices;
using Unit = MediatR.Unit;

namespace DataManagementApp
{
    public static class IServiceCollectionExtension
    {


        /// <summary>
        /// Registers handlers and the mediator, then the RhoLogic services. Only
        /// ReflectionTypeLoadException is caught; any other exception propagates and skips the
        /// RhoLogic registration.
        /// </summary>
        public static void Add_DataManagement_Logic(this IServiceCollection service)
        {
            try
            {
                //Register all request/notification handlers in the current assembly (this project)
                RegisterHandlers(service, typeof(IServiceCollectionExtension).Assembly);
                //Add mediator as a lightweight custom implementation (no dependency on MediatR.ServiceProviderExtensions)
                service.AddSingleton<IMediator, SimpleMediator>();
            }
            catch (ReflectionTypeLoadException rtl)
            {
                // Collects each loader exception's message, adds the fusion log when a
                // FileNotFoundException carries one, and separates entries with a blank line.
                var sb = new System.Text.StringBuilder();
                foreach (var ex in rtl.LoaderExceptions)
                {
                    sb.AppendLine(ex.Message);
                    if (ex is FileNotFoundException fnfe && !string.IsNullOrEmpty(fnfe.FusionLog))
                    {
                        sb.AppendLine("Fusion Log:");
                        sb.AppendLine(fnfe.FusionLog);
                    }
                    sb.AppendLine();
                }
                var loaderMsg = sb.ToString();
            }
            // Runs after the try/catch, so it is reached even when handler registration threw
            // ReflectionTypeLoadException.
            RhoLogic.IServiceCollectionExtension.Add_RhoLogic(service);
        }


        /// <summary>
        /// The lambda captures the token, so every resolve builds a new repository sharing that
        /// same token instance.
        /// </summary>
        public static void Add_DataManagement_ADONETRepositoryImplementation(this IServiceCollection service, IDataConnectionToken token)
        {
            service.AddTransient<Interfaces.IDatabase_Repository>(f => new Repositories.Database_ADONetRepository(token));
        }
        public static void Add_DataManagement_SqliteRepositoryImplementation(this IServiceCollection service, IDataConnectionToken token)
        {
            service.AddTransient<Interfaces.IDatabase_Repository>(f => new Repositories.Database_SqliteRepository(token));
        }


        public static void Add_DataManagement_MySqlRepositoryImplementation(this IServiceCollection service, IDataConnectionToken token)
        {
            service.AddTransient<Interfaces.IDatabase_Repository>(f => new Repositories.Database_MySqlRepository(token));
        }

        /// <summary>
        /// Maps each closed handler interface on every concrete class to that class as transient. A
        /// class implementing two handler interfaces gets two registrations, one per interface.
        /// </summary>
        private static void RegisterHandlers(IServiceCollection services, params Assembly[] assemblies)
        {
            foreach (var asm in assemblies)
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException rtl)
                {
                    // On a partial load failure, Types holds null for each type that failed, so
                    // only the types that loaded are kept.
                    types = [.. rtl.Types.Where(t => t != null)];
                }
                // Interfaces and abstract classes are skipped because the container cannot
                // construct them.
                foreach (var type in types.Where(t => t != null && t.IsClass && !t.IsAbstract))
                {
                    foreach (var iface in type.GetInterfaces().Where(i => i.IsGenericType))
                    {
                        var gtd = iface.GetGenericTypeDefinition();
                        // All three handler kinds register the same way; any other generic
                        // interface on the class is ignored.
                        if (gtd == typeof(IRequestHandler<,>) || gtd == typeof(IRequestHandler<>))
                        {
                            services.AddTransient(iface, type);
                        }
                        else if (gtd == typeof(INotificationHandler<>))
                        {
                            services.AddTransient(iface, type);
                        }
                        else if (gtd == typeof(IStreamRequestHandler<,>))
                        {
                            services.AddTransient(iface, type);
                        }
                    }
                }
            }
        }
        //Custom lightweight mediator replacing MediatR.ServiceProviderExtensions usage

        internal class SimpleMediator(IServiceProvider sp) : IMediator
        {
            /// <summary>
            /// The mediator is registered as a singleton, so this is the provider it was built
            /// with, and every handler is resolved from it rather than from a caller's scope.
            /// </summary>
            private readonly IServiceProvider _sp = sp;

            /// <summary>
            /// Looks for IRequestHandler&lt;TReq&gt; first, then IRequestHandler&lt;TReq, Unit&gt;.
            /// Both expose Handle(request, token); the Unit variant returns Task&lt;Unit&gt;, which
            /// callers can treat as a plain Task.
            /// </summary>
            private bool TryResolveUnitHandler(Type requestType, out object handler, out System.Reflection.MethodInfo handleMethod)
            {
                var iface = typeof(IRequestHandler<>).MakeGenericType(requestType);
                handler = _sp.GetService(iface);
                if (handler != null)
                {
                    // Taking the method from the interface type lets Invoke reach the
                    // implementation even when the class implements it explicitly.
                    handleMethod = iface.GetMethod("Handle", [requestType, typeof(CancellationToken)])!;
                    return true;
                }
                //Fallback: maybe registered as IRequestHandler<Req, Unit>
                var ifaceU = typeof(IRequestHandler<,>).MakeGenericType(requestType, typeof(Unit));
                handler = _sp.GetService(ifaceU);
                if (handler != null)
                {
                    handleMethod = ifaceU.GetMethod("Handle", [requestType, typeof(CancellationToken)])!;
                    return true;
                }
                handleMethod = null!;
                return false;
            }

            public Task Send<TRequest>(TRequest request, CancellationToken cancellationToken = default) where TRequest : IRequest
            {
                // Dispatch uses the runtime type, not TRequest. A request passed as IRequest whose
                // class is DeleteCmd looks up IRequestHandler<DeleteCmd>.
                var requestType = request.GetType();
                if (!TryResolveUnitHandler(requestType, out var handler, out var handleMethod))
                    throw new InvalidOperationException($"No handler registered for {requestType.Name}.");
                // An exception thrown synchronously inside Handle arrives wrapped in
                // TargetInvocationException; an asynchronous failure surfaces in the returned
                // task.
                return (Task)handleMethod.Invoke(handler, [request, cancellationToken])!;
            }

            public async Task<TResponse> Send<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default)
            {
                var requestType = request.GetType();
                var handlerInterfaceType = typeof(IRequestHandler<,>).MakeGenericType(requestType, typeof(TResponse));
                // GetRequiredService throws InvalidOperationException when no handler for this
                // exact request and response pair is registered.
                var handler = _sp.GetRequiredService(handlerInterfaceType);
                var method = handlerInterfaceType.GetMethod("Handle", [requestType, typeof(CancellationToken)]);
                return await ((Task<TResponse>)method!.Invoke(handler, [request, cancellationToken])!).ConfigureAwait(false);
            }

            /// <summary>
            /// Chooses a path from the request's interfaces. If the class implements several
            /// IRequest&lt;T&gt;, only the first one reported is used.
            /// </summary>
            public Task<object?> Send(object request, CancellationToken cancellationToken = default)
            {
                var requestType = request.GetType();
                //Try IRequest<T> first
                var irequestGeneric = requestType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequest<>));
                if (irequestGeneric == null)
                {
                    //Maybe just IRequest
                    if (typeof(IRequest).IsAssignableFrom(requestType))
                    {
                        if (!TryResolveUnitHandler(requestType, out var handler, out var handleMethod))
                            throw new InvalidOperationException($"No handler registered for {requestType.Name}.");
                        // Wrapped so the caller's Task<object?> completes with Unit.Value when the
                        // handler finishes.
                        return WrapUnit((Task)handleMethod.Invoke(handler, [request, cancellationToken])!);
                    }
                    throw new InvalidOperationException($"Request type {requestType.Name} does not implement IRequest or IRequest<T>.");
                }
                // The response type is known only at runtime, so SendGeneric is closed over it by
                // reflection. A request implementing IRequest<int> runs SendGeneric<int>, which
                // resolves IRequestHandler<Req, int> and returns the int boxed.
                var responseType = irequestGeneric.GetGenericArguments()[0];
                return (Task<object?>)typeof(SimpleMediator).GetMethod(nameof(SendGeneric), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(responseType).Invoke(this, [request, cancellationToken])!;
            }

            /// <summary>
            /// Awaits the handler task first, so a fault or cancellation propagates instead of
            /// producing Unit.Value.
            /// </summary>
            private async Task<object?> WrapUnit(Task task)
            {
                await task.ConfigureAwait(false);
                return Unit.Value;
            }

            private async Task<object?> SendGeneric<TResponse>(object request, CancellationToken cancellationToken)
            {
                var requestType = request.GetType();
                var handlerInterfaceType = typeof(IRequestHandler<,>).MakeGenericType(requestType, typeof(TResponse));
                var handler = _sp.GetRequiredService(handlerInterfaceType);
                var method = handlerInterfaceType.GetMethod("Handle", [requestType, typeof(CancellationToken)]);
                return await ((Task<TResponse>)method!.Invoke(handler, [request, cancellationToken])!).ConfigureAwait(false);
            }

            /// <summary>
            /// As an async iterator, nothing runs until the first MoveNextAsync, so a missing
            /// handler throws on enumeration, not on this call. [EnumeratorCancellation] merges a
            /// token given through WithCancellation into cancellationToken.
            /// </summary>
            public async IAsyncEnumerable<TResponse> CreateStream<TResponse>(IStreamRequest<TResponse> request, [EnumeratorCancellation] CancellationToken cancellationToken = default)
            {
                var requestType = request.GetType();
                var handlerInterfaceType = typeof(IStreamRequestHandler<,>).MakeGenericType(requestType, typeof(TResponse));
                var handler = _sp.GetRequiredService(handlerInterfaceType);
                var method = handlerInterfaceType.GetMethod("Handle", [requestType, typeof(CancellationToken)]);
                var enumerable = (IAsyncEnumerable<TResponse>)method!.Invoke(handler, [request, cancellationToken])!;
                await foreach (var item in enumerable.WithCancellation(cancellationToken))
                {
                    yield return item!;
                }
            }

            /// <summary>
            /// The response type is found the same way as in Send(object), picking the first
            /// IStreamRequest&lt;T&gt;. CreateStreamGeneric already yields object?, so its result
            /// casts directly.
            /// </summary>
            public async IAsyncEnumerable<object?> CreateStream(object request, [EnumeratorCancellation] CancellationToken cancellationToken = default)
            {
                var requestType = request.GetType();
                var irequestGeneric = requestType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IStreamRequest<>));
                if (irequestGeneric == null)
                    throw new InvalidOperationException($"Request type {requestType.Name} does not implement IStreamRequest<T>.");
                var responseType = irequestGeneric.GetGenericArguments()[0];
                var enumerable = (IAsyncEnumerable<object?>)typeof(SimpleMediator).GetMethod(nameof(CreateStreamGeneric), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(responseType).Invoke(this, [request, cancellationToken])!;
                await foreach (var item in enumerable.WithCancellation(cancellationToken))
                {
                    yield return item;
                }
            }

            /// <summary>
            /// Boxes each typed item as object? so the untyped overload can forward it.
            /// </summary>
            private async IAsyncEnumerable<object?> CreateStreamGeneric<TResponse>(object request, [EnumeratorCancellation] CancellationToken cancellationToken)
            {
                var requestType = request.GetType();
                var handlerInterfaceType = typeof(IStreamRequestHandler<,>).MakeGenericType(requestType, typeof(TResponse));
                var handler = _sp.GetRequiredService(handlerInterfaceType);
                var method = handlerInterfaceType.GetMethod("Handle", [requestType, typeof(CancellationToken)]);
                var enumerable = (IAsyncEnumerable<TResponse>)method!.Invoke(handler, [request, cancellationToken])!;
                await foreach (var item in enumerable.WithCancellation(cancellationToken))
                {
                    yield return item!;
                }
            }

            /// <summary>
            /// Only handlers registered for the exact runtime type are found; handlers for a base
            /// type or interface are not. With no handlers, WhenAll over the empty list completes
            /// at once.
            /// </summary>
            public Task Publish(object notification, CancellationToken cancellationToken = default)
            {
                var notificationType = notification.GetType();
                var handlerType = typeof(INotificationHandler<>).MakeGenericType(notificationType);
                var handlers = _sp.GetServices(handlerType);
                var tasks = new List<Task>();
                // Handlers are started one after another and awaited together. One that throws
                // synchronously inside Invoke stops the loop before later handlers start.
                foreach (var h in handlers!)
                {
                    var method = handlerType.GetMethod("Handle");
                    tasks.Add((Task)method!.Invoke(h, [notification, cancellationToken])!);
                }
                return Task.WhenAll(tasks);
            }
            /// <summary>
            /// Resolves by the compile-time TNotification rather than the runtime type. Publishing
            /// a derived notification typed as its base class reaches only the base-class handlers,
            /// unlike the object overload.
            /// </summary>
            public Task Publish<TNotification>(TNotification notification, CancellationToken cancellationToken = default)
                where TNotification : INotification
            {
                var handlers = _sp.GetServices<INotificationHandler<TNotification>>();
                return Task.WhenAll(handlers.Select(h => h.Handle(notification, cancellationToken)));
            }
        }
    }
}
