// The reports of the Enterprise server stand-in (see Program.cs): four templates (JSON, XML, HTML
// and the plain report, which is HTML too), each rendering a scan's result, its counts per level,
// its findings and its errors, in its format. Other report types and user templates are not there.
using System.Net;
using System.Text;
using System.Xml.Linq;
using AI.Domain.Issue;
using AI.Domain.Report.Enums;
using AI.Enterprise.Contracts;
using Newtonsoft.Json;

namespace EnterpriseServer;

public static class Reports
{
    public static readonly IReadOnlyList<ReportTemplateModel> Templates = new[]
    {
        Template("JSON", ReportType.JSON, "report.json"),
        Template("XML", ReportType.XML, "report.xml"),
        Template("HTML", ReportType.HTML, "report.html"),
        Template("Plain report", ReportType.PlainReport, "plain-report.html")
    };

    private static ReportTemplateModel Template(string name, ReportType type, string fileName) => new()
    {
        Id = Guid.NewGuid(),
        Name = name,
        Type = type,
        Data = type.ToString(),
        IsReadOnly = true,
        OutputFileName = fileName,
        CreationDate = DateTime.UtcNow
    };

    public static (byte[] Body, string ContentType) Render(ReportTemplateModel template, Scan scan)
    {
        var levels = new[] { IssueLevel.High, IssueLevel.Medium, IssueLevel.Low, IssueLevel.Potential };
        switch (template.Type)
        {
            case ReportType.JSON:
                var json = JsonConvert.SerializeObject(new
                {
                    project = scan.Project.Name,
                    scanResultId = scan.Id,
                    scanDate = scan.ScanDate,
                    stage = scan.Progress.Stage.ToString(),
                    policyState = scan.PolicyState?.ToString(),
                    filesTotal = scan.FilesTotal,
                    filesScanned = scan.FilesScanned,
                    levels = levels.ToDictionary(x => x.ToString(), scan.Count),
                    findings = scan.Findings.Select(x => new { type = x.Type, level = x.Level.ToString(), file = x.File, line = x.Line, code = x.Code }),
                    errors = scan.Errors
                }, Formatting.Indented);
                return (Encoding.UTF8.GetBytes(json), "application/json");
            case ReportType.XML:
                var xml = new XElement("report",
                    new XAttribute("project", scan.Project.Name),
                    new XAttribute("scanResultId", scan.Id),
                    new XAttribute("stage", scan.Progress.Stage),
                    new XAttribute("filesTotal", scan.FilesTotal),
                    new XAttribute("filesScanned", scan.FilesScanned),
                    new XElement("levels", levels.Select(x => new XElement("level", new XAttribute("name", x), scan.Count(x)))),
                    new XElement("findings", scan.Findings.Select(x => new XElement("finding",
                        new XAttribute("type", x.Type), new XAttribute("level", x.Level), new XAttribute("file", x.File),
                        new XAttribute("line", x.Line), x.Code))),
                    new XElement("errors", scan.Errors.Select(x => new XElement("error", x))));
                return (Encoding.UTF8.GetBytes(new XDocument(xml).ToString()), "application/xml");
            default:
                var html = new StringBuilder();
                html.Append($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{Encode(scan.Project.Name)}</title></head><body>\n");
                html.Append($"<h1>{Encode(template.Name)}: {Encode(scan.Project.Name)}</h1>\n");
                html.Append($"<p>Scan {scan.Id}, {scan.ScanDate:u}: {scan.Progress.Stage}, {scan.FilesScanned} of {scan.FilesTotal} files scanned</p>\n");
                html.Append("<ul>").Append(string.Concat(levels.Select(x => $"<li>{x}: {scan.Count(x)}</li>"))).Append("</ul>\n");
                html.Append("<table><tr><th>Level</th><th>Type</th><th>File</th><th>Line</th><th>Code</th></tr>\n");
                foreach (var finding in scan.Findings)
                {
                    html.Append($"<tr><td>{finding.Level}</td><td>{Encode(finding.Type)}</td><td>{Encode(finding.File)}</td><td>{finding.Line}</td><td><code>{Encode(finding.Code)}</code></td></tr>\n");
                }
                html.Append("</table>\n");
                html.Append(string.Concat(scan.Errors.Select(x => $"<p>Error: {Encode(x)}</p>\n")));
                html.Append("</body></html>\n");
                return (Encoding.UTF8.GetBytes(html.ToString()), "text/html");
        }
    }

    private static string Encode(string text) => WebUtility.HtmlEncode(text);
}
