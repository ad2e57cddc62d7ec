/*
 * The tests start an ApiListener, sign in through it and drive StoreClient, or a small
 * BaseApiFileHttpClient subclass, against routes registered with On. They then inspect the
 * recorded requests and the files written under a random temp folder, which finally deletes. Zip
 * builds the archive bytes that the download routes send, and FilePart takes the uploaded file
 * back out of the multipart body.
 */
using System.IO.Compression;
using System.Text;
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.FilesStore;
using Microsoft.Extensions.Logging.Abstractions;
using Utilities.Common.Compression;
using Xunit;

namespace Security.Tests.ApiClient;

/// <summary>
/// The agent's transfers: its sources go up as one zip (less the excluded paths), reports come
/// back as a zip that is unpacked into the reports folder.
/// </summary>
public class StoreTests
{
    [Fact]
    public async Task SourcesGoUpZippedAndReportsComeBackUnpacked()
    {
        using var server = new ApiListener();
        // SignInAsync clears the recorded requests, so Requests later holds only the store's
        // calls.
        var provider = await server.SignInAsync();
        using var store = new StoreClient(provider, new DotNetCompressor(), NullLogger.Instance, server.Url);
        var projectId = Guid.NewGuid();
        var branchId = Guid.NewGuid();
        var scanResultId = Guid.NewGuid();
        var work = SystemPath.CreateRandomTempDirectory();
        try
        {
            var sources = work.Append("src").CreateDirectory();
            sources.Append("Main.cs").WriteAllText("class Main {}");
            sources.Append("lib").CreateDirectory().Append("Util.cs").WriteAllText("class Util {}");
            sources.Append("bin").CreateDirectory().Append("Main.dll").WriteAllText("binary");
            // A route must match method, path and query exactly, so an upload without
            // "archived=true" would get a 404.
            server.On($"POST api/store/{projectId}/branches/{branchId}/sources?archived=true", _ => ApiAnswer.Status(200));
            server.On($"GET api/store/{projectId}/reports/{scanResultId}", _ => new ApiAnswer(200, Zip(("report.html", "<html/>"), ("data/report.json", "{}")), "application/zip"));
            var uploaded = new List<int>();
            var downloaded = new List<int>();

            // "bin" is excluded, so Main.dll must not appear in the archive checked below.
            await store.UploadSourcesAsync(projectId, branchId, sources, new[] { "bin".AsPath() }, uploaded.Add);
            await store.DownloadReportsAsync(projectId, scanResultId, work.Append("reports"), downloaded.Add);

            // Single requires exactly one POST, so the upload is one request.
            var upload = server.Requests.Single(x => x.Route.StartsWith("POST"));
            Assert.Equal("Bearer " + provider.CurrentToken, upload.Authorization);
            // Entries are compared in ordinal order, with the nested file named "lib/Util.cs"
            // using a forward slash.
            using (var archive = new ZipArchive(new MemoryStream(FilePart(upload))))
                Assert.Equal(new[] { "Main.cs", "lib/Util.cs" }, archive.Entries.Select(x => x.FullName).Order(StringComparer.Ordinal));
            Assert.Equal(100, uploaded.Last());
            Assert.Equal("<html/>", work.Append("reports", "report.html").ReadAllText());
            Assert.Equal("{}", work.Append("reports", "data", "report.json").ReadAllText());
            Assert.Equal(100, downloaded.Last());

            // with no target path the logs land in a temp file, and the caller is told which
            server.On($"GET api/store/{projectId}/logs/{scanResultId}", _ => new ApiAnswer(200, Encoding.UTF8.GetBytes("scan log"), "text/plain"));
            var logs = await store.DownloadLogsAsync(projectId, scanResultId, downloaded.Add);
            Assert.Equal("scan log", logs.ReadAllText());
            logs.Delete();
        }
        finally
        {
            work.TryDelete();
        }
    }

    [Fact]
    public async Task ANamedDownloadKeepsTheResponsesNameOrIsUnpacked()
    {
        using var server = new ApiListener();
        // The token provider from SignInAsync is wrapped for the JWT authorization that the base
        // client expects.
        using var client = new NamedDownloadClient(new AuthorizationProviderByJwtToken(await server.SignInAsync(), server.Url));
        var work = SystemPath.CreateRandomTempDirectory();
        try
        {
            // A FileName makes the listener send Content-Disposition, which
            // readFileNameFromResponse reads.
            server.On("GET api/files/log", _ => new ApiAnswer(200, Encoding.UTF8.GetBytes("started"), "text/plain", "agent.log"));
            server.On("GET api/files/reports", _ => new ApiAnswer(200, Zip(("report.html", "<html/>")), "application/zip", "reports.zip"));

            Assert.Equal("started", (await client.DownloadNamedAsync("api/files/log", work)).ReadAllText());
            Assert.Equal("started", work.Append("agent.log").ReadAllText());
            // The zip answer is unpacked, so the returned path is the reports folder, and
            // report.html lies inside it.
            var reports = await client.DownloadNamedAsync("api/files/reports", work.Append("reports"));
            Assert.Equal("<html/>", reports.Append("report.html").ReadAllText());
        }
        finally
        {
            work.TryDelete();
        }
    }

    private sealed class NamedDownloadClient : BaseApiFileHttpClient
    {
        public NamedDownloadClient(IAuthorizationProvider authProvider)
            : base(authProvider, new DotNetCompressor(), NullLogger.Instance, new HttpClientSettings(false, true)) => InitializeHttpClient(AuthProvider);

        public Task<SystemPath> DownloadNamedAsync(string url, SystemPath folder) => DownloadFileAsync(url, folder, readFileNameFromResponse: true);
    }

    private static byte[] Zip(params (string Name, string Text)[] files)
    {
        var stream = new MemoryStream();
        // leaveOpen keeps the stream open. Disposing the archive writes the central directory, so
        // ToArray returns a complete zip.
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            foreach (var (name, text) in files)
                using (var entry = new StreamWriter(archive.CreateEntry(name).Open()))
                    entry.Write(text);
        return stream.ToArray();
    }

    /// <summary>
    /// The bytes of the multipart part named "file".
    /// </summary>
    private static byte[] FilePart(ApiRequest request)
    {
        // The boundary comes from the content type, quotes removed and "--" added, the form it has
        // inside the body.
        var boundary = "--" + request.ContentType.Split("boundary=")[1].Trim('"');
        // Latin1 maps each byte to exactly one char, so string indices equal byte offsets when the
        // body is sliced.
        var text = Encoding.Latin1.GetString(request.Body);
        // The part's content starts after the blank line that ends its headers: if that "\r\n\r\n"
        // is found at 140, start is 144.
        var start = text.IndexOf("\r\n\r\n", text.IndexOf("name=file", StringComparison.Ordinal), StringComparison.Ordinal) + 4;
        var end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
        return request.Body[start..end];
    }
}
