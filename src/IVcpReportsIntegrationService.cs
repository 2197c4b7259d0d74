/*
 * Declares an empty contract module type and the report service contract. The service returns its
 * results wrapped in DTOs: permission lists, report info with the whole content as bytes, and
 * paged results.
 */
using Ixtetor.Vcp.Application.Dtos;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting;

public class VcpReportingApplicationContractsModule : Modularity.VcpModule;

public interface IVcpReportsIntegrationService
{
    Task<VcpReportPermissionsDto> GetPermissionsAsync(string reportProviderTypeName);
    Task<VcpReportContentDto> FindReportByNameAsync(string name);
    Task<List<VcpReportGroup>> GetGroupsAsync(bool includeEmpty);
    /// <summary>
    /// Paging arrives as one PagedResultRequestDto instead of separate skip and max arguments.
    /// </summary>
    Task<PagedResultDto<VcpReportInfo>> GetReportsAsync(PagedResultRequestDto input);
    Task<VcpReportContentDto> GetReportContentAsync(string name);
    Task CreateOrUpdateAsync(string name, RemoteStreamContent content);
}

public record VcpReportPermissionsDto(List<string> Permissions);

public record VcpReportContentDto(VcpReportInfo Report, byte[] Content);
