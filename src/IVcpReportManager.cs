/*
 * Declares the operations that callers use to read and store reports. These cover permissions per
 * report provider type, lookup by name, report groups, a paged list with its total count, and
 * report content as a stream. Every call takes an optional cancellation token.
 */
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting;

public interface IVcpReportManager
{
    Task<string[]> GetPermissionsAsync(string reportProviderTypeName, CancellationToken cancellationToken = default);
    Task<VcpReportInfo> FindAsync(string name, CancellationToken cancellationToken = default);
    Task<IReadOnlyList<VcpReportGroup>> GetGroupsAsync(bool includeEmpty = false, CancellationToken cancellationToken = default);
    /// <summary>
    /// totalCount counts all reports, not just the returned page; the tests expect a skip of 1 over
    /// a single report to give an empty page with totalCount 1.
    /// </summary>
    Task<(IReadOnlyList<VcpReportInfo> reports, long totalCount)> GetListAsync(
        int? skipCount = null, int? maxResultCount = null, bool includeDetails = false, CancellationToken cancellationToken = default);
    /// <summary>
    /// The tests expect a missing name to give a null stream rather than an exception.
    /// </summary>
    Task<(VcpReportInfo reportInfo, Stream stream)> GetAsync(string name, CancellationToken cancellationToken = default);
    Task InsertAsync(VcpReportInfo reportInfo, Stream stream, CancellationToken cancellationToken = default);
    Task UpdateAsync(VcpReportInfo reportInfo, Stream stream, CancellationToken cancellationToken = default);
}
