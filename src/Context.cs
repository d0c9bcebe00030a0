/*
 * Holds the process-wide service locator and a per-request view of the API's data. Context is
 * built once, on the first read of Current. Its constructor registers the program's own
 * implementations keyed by interface. It then creates every concrete IServiceModule in the
 * assembly and lets each one load into the same instance. ApiContext exposes the Items of the
 * current HTTP request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valbeto.Evolution.Extensibility.Version1;

namespace Valbeto.Evolution
{
    /// <summary>
    /// The service locator: holds the program's own implementations and loads every service
    /// module of the assembly on first use.
    /// </summary>
    public class Context : IServiceLocator
    {
        /// <summary>
        /// Lazy in its default mode runs the constructor only once, even when several threads read
        /// Current together.
        /// </summary>
        static readonly Lazy<Context> current = new Lazy<Context>(() => new Context());

        /// <summary>
        /// Holds one object per interface type. Assigning to a key that is already present replaces
        /// the earlier object.
        /// </summary>
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        Context()
        {
            // the program's own implementations
            services[typeof(Components.IFileSystemService)] = new Components.FileSystemService();
            services[typeof(Components.IUserProfileService)] = new Components.UserProfileService();
            services[typeof(Components.IContentFragmentTokenService)] = new Components.ContentFragmentTokenService();
            services[typeof(Core.ILogger)] = new Core.FileLogger();
            services[typeof(Valbeto.Evolution.Urls.Routing.IQueryStringBasedPageContext)] = new Valbeto.Evolution.Web.ControlPanel.Urls.QueryStringBasedPageContext();
            services[typeof(Valbeto.Evolution.Rest.Resources.Info.IInfoService)] = new Valbeto.Evolution.Rest.Resources.Info.InfoService();
            services[typeof(Valbeto.Evolution.Rest.Resources.Info.IInfoController)] = new Valbeto.Evolution.Rest.Resources.Info.InfoController();

            // Modules load after the program's own implementations, so a module that sets an
            // existing key replaces that implementation. Each module needs a public parameterless
            // constructor for Activator.CreateInstance.
            foreach (var type in typeof(Context).Assembly.GetTypes().Where(t => typeof(IServiceModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
                ((IServiceModule)Activator.CreateInstance(type)).Load(this);
        }

        public static Context Current { get { return current.Value; } }

        public T Resolve<T>()
        {
            object service;
            // An unregistered type gives default(T), which is null for an interface, rather than
            // an exception.
            return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }

    /// <summary>
    /// The API's view of the current request.
    /// </summary>
    public class ApiContext
    {
        static readonly ApiContext instance = new ApiContext();

        public static ApiContext Instance { get { return instance; } }

        /// <summary>
        /// Null outside a request. Otherwise each read makes a new wrapper over the same Items of
        /// the current request.
        /// </summary>
        public ApiRequestContext Context { get { return System.Web.HttpContext.Current == null ? null : new ApiRequestContext(System.Web.HttpContext.Current.Items); } }
    }

    public class ApiRequestContext
    {
        public ApiRequestContext(System.Collections.IDictionary items)
        {
            Items = items;
        }

        public System.Collections.IDictionary Items { get; private set; }

        /// <summary>
        /// Reads the entry stored under the key DataItem.
        /// </summary>
        public object DataItem { get { return Items["DataItem"]; } }
    }
}
