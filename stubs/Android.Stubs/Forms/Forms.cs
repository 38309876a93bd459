// Stands in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init installs the platform that
// Xamarin.Forms needs before an Application, bindings or DependencyService can be used.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The activity given to Init.</summary>
        public static global::Android.Content.Context Context { get; private set; }

        /// <summary>
        /// Installs Device.PlatformServices (main-thread queue, timers, the app's assemblies, runtime
        /// platform "Android"), Device.Info and Device.Idiom (Phone), registers the system resources
        /// provider and the [assembly: ExportRenderer] and [assembly: Dependency] classes of those assemblies.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices(activity?.GetType().Assembly);
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    /// <summary>Registers a renderer (the second type) for a Forms element (the first type).</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }
}
