/*
 * Records that identify a report and a report group by name alone; equal names make equal records.
 */
namespace Ixtetor.Vcp.Reporting.Reports;

public record VcpReportInfo(string Name);

public record VcpReportGroup(string Name);
