// Stand-in for the Vcp framework: the members the client calls.
using System.Reflection;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Ixtetor.Vcp.Modularity
{
    public record ServiceConfigurationContext(IServiceCollection Services);

    public class DependsOnAttribute(params Type[] types) : Attribute { public Type[] Types => types; }

    public abstract class VcpModule
    {
        ServiceConfigurationContext context;

        public virtual void ConfigureServices(ServiceConfigurationContext context) { }

        protected void Configure<TOptions>(Action<TOptions> configure) where TOptions : class => context.Services.Configure(configure);

        public static void Load(Type moduleType, IServiceCollection services)
        {
            foreach (var dependency in moduleType.GetCustomAttribute<DependsOnAttribute>()?.Types ?? []) Load(dependency, services);
            foreach (var type in moduleType.Assembly.GetTypes().Where(t => t.IsAssignableTo(typeof(ITransientDependency))))
            foreach (var serviceType in type.GetInterfaces())
            {
                (type.GetCustomAttribute<DependencyAttribute>()?.ReplaceServices == true ? services.RemoveAll(serviceType) : services)
                    .AddTransient(serviceType, type);
            }

            var module = (VcpModule)Activator.CreateInstance(moduleType);
            module.ConfigureServices(module.context = new(services));
        }
    }
}

namespace Ixtetor.Vcp.DependencyInjection
{
    public interface ITransientDependency;

    public class DependencyAttribute : Attribute { public bool ReplaceServices { get; set; } }
}

namespace Ixtetor.Vcp.Application.Dtos
{
    public record PagedResultRequestDto(int SkipCount = 0, int MaxResultCount = 0);

    public static class LimitedResultRequestDto { public const int MaxMaxResultCount = 1000; }

    public record PagedResultDto<T>(IReadOnlyList<T> Items, long TotalCount);
}

namespace Ixtetor.Vcp.Content
{
    public record RemoteStreamContent(Stream Stream);
}

namespace Ixtetor.Vcp.VirtualFileSystem
{
    public class VcpVirtualFileSystemOptions { public FileSetList FileSets { get; } = []; }

    public class FileSetList : List<Assembly> { public void AddEmbedded<T>() => Add(typeof(T).Assembly); }
}

namespace Ixtetor.Vcp.Http.Client
{
    public class VcpHttpClientModule : Modularity.VcpModule;

    public enum ApplicationServiceTypes { All }

    public static class HttpClientProxyExtensions
    {
        public static void AddHttpClientProxies(this IServiceCollection services, Assembly assembly, string remoteServiceName,
            bool asDefaultServices, ApplicationServiceTypes types)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsInterface))
            {
                services.TryAddTransient(type, provider => provider.GetRequiredKeyedService(type, remoteServiceName));
            }
        }
    }
}
