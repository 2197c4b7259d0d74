/*
 * Runs each test against its own temp folder, since xUnit creates a new instance for every test.
 * The constructor builds the host through Program.Start with that folder and a Pdf permission
 * given as command-line arguments. It then stores one report, "Sales/A" holding the byte 1,
 * through the loaded manager.
 */
using Ixtetor.Vcp.Reporting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

public class ReportManagerTests
{
    readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();
    readonly IServiceProvider provider;
    readonly IVcpReportManager manager;

    public ReportManagerTests()
    {
        // Command-line arguments become configuration keys, so "--Permissions:Pdf:0 Print" makes
        // Pdf a list whose first item is Print.
        var builder = Host.CreateApplicationBuilder(["--Reports:Folder", folder.FullName, "--Permissions:Pdf:0", "Print"]);
        // This placeholder is registered before loading so that LoadingReplacesTheManager can
        // check that loading leaves exactly one manager registration.
        builder.Services.AddTransient<IVcpReportManager>(_ => null);
        manager = (provider = Program.Start(builder)).GetService<IVcpReportManager>();
        // A constructor cannot await, so the insert is blocked on here.
        manager.InsertAsync(new("Sales/A"), new MemoryStream([1])).Wait();
    }

    [Fact]
    public void LoadingReplacesTheManager() => Assert.IsType<MvcRemoteVcpReportManager>(Assert.Single(provider.GetServices<IVcpReportManager>()));

    [Fact]
    public async Task Permissions() => Assert.Equal(("Print", null), ((await manager.GetPermissionsAsync("Pdf")).Single(), await manager.GetPermissionsAsync("Excel")));

    [Fact]
    public async Task Find() => Assert.Equal(new("Sales/A"), await manager.FindAsync("Sales/A"));

    [Fact]
    public async Task Groups()
    {
        folder.CreateSubdirectory("Empty");
        // Only "Sales", which holds A, has reports, so the default call expects 1 group while
        // includeEmpty adds "Empty" for 2.
        Assert.Equal((1, 2), ((await manager.GetGroupsAsync()).Count, (await manager.GetGroupsAsync(true)).Count));
        // After the root folder itself is deleted, the expected result is an empty list rather
        // than an exception.
        folder.Delete(true);
        Assert.Empty(await manager.GetGroupsAsync(true));
    }

    [Fact]
    public async Task ListPage()
    {
        var (reports, totalCount) = await manager.GetListAsync(1);
        // Skipping 1 of the single report leaves an empty page, while totalCount still counts it
        // and the unpaged list holds it.
        Assert.Equal((0, 1, 1), (reports.Count, totalCount, (await manager.GetListAsync()).reports.Count));
    }

    [Fact]
    public async Task Get() => Assert.Equal((1, null), ((await manager.GetAsync("Sales/A")).stream.ReadByte(), (await manager.GetAsync("B")).stream));

    [Fact]
    public async Task UpdateOverwrites()
    {
        await manager.UpdateAsync(new("Sales/A"), new MemoryStream([2]));
        Assert.Equal(2, (await manager.GetAsync("Sales/A")).stream.ReadByte());
    }
}
