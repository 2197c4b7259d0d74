/*
 * Carries out the report manager's operations by passing each call to a remote reports integration
 * service and turning its replies into the manager's return types. Reads unwrap the reply objects,
 * wrap any returned bytes in an in-memory stream, and turn optional paging values into a request
 * object. Writes send the caller's stream as remote content, keyed by the report name. The
 * injected service is the only state, and the Dependency attribute marks this class to replace
 * other registrations of the services it provides.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.Application.Dtos;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting
{
    [Dependency(ReplaceServices = true)]
    public class MvcRemoteVcpReportManager : IVcpReportManager, ITransientDependency
    {
        /// <summary>
        /// Remote service that every member below delegates to; it is assigned once, in the
        /// constructor.
        /// </summary>
        protected IVcpReportsIntegrationService ReportAppService { get; }

        public MvcRemoteVcpReportManager(IVcpReportsIntegrationService reportAppService)
        {
            ReportAppService = reportAppService;
        }

        public virtual async Task<string[]> GetPermissionsAsync(string reportProviderTypeName,
            CancellationToken cancellationToken = default)
        {
            var result = await ReportAppService.GetPermissionsAsync(reportProviderTypeName).ConfigureAwait(false);
            // If the reply's permission collection is null, the caller gets null rather than an
            // empty array.
            return result.Permissions?.ToArray();
        }

        public virtual async Task<VcpReportInfo> FindAsync(string name, CancellationToken cancellationToken = default)
        {
            var result = await ReportAppService.FindReportByNameAsync(name).ConfigureAwait(false);
            return result.Report;
        }

        public virtual async Task<IReadOnlyList<VcpReportGroup>> GetGroupsAsync(bool includeEmpty = false,
            CancellationToken cancellationToken = default)
        {
            // Any exception from the remote call is caught and turned into an empty immutable
            // group list, so callers cannot tell a failure apart from having no groups.
            try
            {
                return await ReportAppService.GetGroupsAsync(includeEmpty).ConfigureAwait(false);
            }
            catch (Exception)
            {
                return ImmutableList.Create<VcpReportGroup>();
            }
        }

        public virtual async Task<(IReadOnlyList<VcpReportInfo> reports, long totalCount)> GetListAsync(
            int? skipCount = null, int? maxResultCount = null,
            bool includeDetails = false, CancellationToken cancellationToken = default)
        {
            // A null skip becomes 0 and a null page size becomes
            // LimitedResultRequestDto.MaxMaxResultCount, so leaving both out asks for the first
            // page at the largest allowed size.
            var result = await ReportAppService.GetReportsAsync(new PagedResultRequestDto
            {
                SkipCount = skipCount ?? 0, MaxResultCount = maxResultCount ?? LimitedResultRequestDto.MaxMaxResultCount
            }).ConfigureAwait(false);

            return (result.Items, result.TotalCount);
        }

        public virtual async Task<(VcpReportInfo reportInfo, Stream stream)> GetAsync(string name,
            CancellationToken cancellationToken = default)
        {
            var result = await ReportAppService.GetReportContentAsync(name).ConfigureAwait(false);
            // With no content, the report info still comes back but the stream is null; callers
            // must check for this before reading.
            if (result.Content == null)
            {
                return (result.Report, null);
            }

            // The returned MemoryStream wraps the received bytes, and the caller owns it and must
            // dispose it.
            return (result.Report, new MemoryStream(result.Content));
        }

        public virtual async Task InsertAsync(VcpReportInfo reportInfo, Stream stream,
            CancellationToken cancellationToken = default)
        {
            // Insert and update make the same create-or-update call, keyed only by
            // reportInfo.Name; no other field of reportInfo is sent.
            await ReportAppService.CreateOrUpdateAsync(reportInfo.Name, new RemoteStreamContent(stream)).ConfigureAwait(false);
        }

        public virtual async Task UpdateAsync(VcpReportInfo reportInfo, Stream stream,
            CancellationToken cancellationToken = default)
        {
            await ReportAppService.CreateOrUpdateAsync(reportInfo.Name, new RemoteStreamContent(stream)).ConfigureAwait(false);
        }
    }
}
