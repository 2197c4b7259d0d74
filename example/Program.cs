/*
 * Builds a host, loads the reporting client module over a folder of reports, uploads each file
 * listed under the "save" configuration section through the report manager, then prints the name
 * of every report the manager lists.
 */
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.Reporting;
using Ixtetor.Vcp.Reporting.Reports;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

var builder = Host.CreateApplicationBuilder(args);
var manager = Program.Start(builder).GetService<IVcpReportManager>();
foreach (var file in builder.Configuration.GetSection("save").GetChildren())
{
    // The report name is the file name without its directory, so "in/a.pdf" is stored as "a.pdf".
    await manager.InsertAsync(new(Path.GetFileName(file.Value)), File.OpenRead(file.Value));
}

foreach (var report in (await manager.GetListAsync()).reports)
{
    Console.WriteLine(report.Name);
}

public partial class Program
{
    public static IServiceProvider Start(HostApplicationBuilder builder)
    {
        // The keyed singleton goes into builder.Services first, and AddKeyedSingleton returns that
        // same collection, which is what Load registers the module's services into.
        VcpModule.Load(typeof(VcpReportingHttpApiClientModule), builder.Services.AddKeyedSingleton<IVcpReportsIntegrationService>(
            "VcpReporting", new FolderReportsIntegrationService(builder.Configuration["Reports:Folder"], builder.Configuration)));
        // A HostApplicationBuilder can be built only once, so Start can be called only once per
        // builder.
        return builder.Build().Services;
    }
}
