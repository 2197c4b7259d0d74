// Stand-in for the remote VcpReporting service: reports are files, groups subfolders.
using Ixtetor.Vcp.Application.Dtos;
using Microsoft.Extensions.Configuration;

namespace Ixtetor.Vcp.Reporting.Reports;

public class FolderReportsIntegrationService(string folder, IConfiguration settings) : IVcpReportsIntegrationService
{
    public async Task<VcpReportPermissionsDto> GetPermissionsAsync(string reportProviderTypeName) =>
        new(settings.GetSection("Permissions:" + reportProviderTypeName).Get<List<string>>());

    public Task<VcpReportContentDto> FindReportByNameAsync(string name) => GetReportContentAsync(name);

    public async Task<List<VcpReportGroup>> GetGroupsAsync(bool includeEmpty) => [.. Directory.GetDirectories(folder)
        .Where(group => includeEmpty || Names(group).Any()).Select(group => new VcpReportGroup(Path.GetFileName(group)))];

    public async Task<PagedResultDto<VcpReportInfo>> GetReportsAsync(PagedResultRequestDto input) => new([.. Names(folder).Order()
        .Skip(input.SkipCount).Take(input.MaxResultCount).Select(name => new VcpReportInfo(name))], Names(folder).Count());

    public async Task<VcpReportContentDto> GetReportContentAsync(string name) => File.Exists(Path.Combine(folder, name))
        ? new(new(name), File.ReadAllBytes(Path.Combine(folder, name))) : new(null, null);

    public async Task CreateOrUpdateAsync(string name, Content.RemoteStreamContent content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
        await using var file = File.Create(Path.Combine(folder, name));
        await content.Stream.CopyToAsync(file);
    }

    IEnumerable<string> Names(string path) =>
        Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories).Select(file => Path.GetRelativePath(folder, file));
}
