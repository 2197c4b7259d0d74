/*
 * Sets up the client side of reporting: HTTP proxies for the contracts assembly's application
 * services under the remote service name "VcpReporting", and this module's embedded files in the
 * virtual file system.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Vcp.Http.Client;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.VirtualFileSystem;

namespace Ixtetor.Vcp.Reporting
{
    [DependsOn(
        typeof(VcpReportingApplicationContractsModule),
        typeof(VcpHttpClientModule)
    )]
    public class VcpReportingHttpApiClientModule : VcpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddHttpClientProxies(
                typeof(VcpReportingApplicationContractsModule).Assembly,
                "VcpReporting",
                true,
                ApplicationServiceTypes.All
            );

            Configure<VcpVirtualFileSystemOptions>(options =>
            {
                // Embedded resources from this module's assembly become readable through the
                // virtual file system.
                options.FileSets.AddEmbedded<VcpReportingHttpApiClientModule>();
            });
        }
    }
}
