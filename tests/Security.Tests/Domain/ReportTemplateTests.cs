/*
 * ReportTemplate keeps Data as gzip-compressed text encoded in base64. The test decompresses
 * CompressedData by hand, then round-trips the template through MessagePack. It also checks that
 * Pack(null) gives null and that an empty Guid passed to the constructor is replaced by a new Id.
 */
using System;
using System.IO;
using System.IO.Compression;
using AI.Domain.Report;
using MessagePack;
using Xunit;

namespace Security.Tests.Domain;

public class ReportTemplateTests
{
    [Fact]
    public void DataIsKeptAsGzipBase64AndComesBack()
    {
        // The Cyrillic text shows that non-ASCII characters survive compression and decoding.
        var template = new ReportTemplate { Name = "html", Data = "<h1>Отчёт</h1>" };

        using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(template.CompressedData)), CompressionMode.Decompress))
        using (var reader = new StreamReader(gzip))
        {
            Assert.Equal("<h1>Отчёт</h1>", reader.ReadToEnd());
        }

        var copy = MessagePackSerializer.Deserialize<ReportTemplate>(MessagePackSerializer.Serialize(template));
        Assert.Equal(template.Id, copy.Id);
        Assert.Equal("<h1>Отчёт</h1>", copy.Data);
        Assert.Null(ReportTemplate.Pack(null));
        Assert.NotEqual(Guid.Empty, new ReportTemplate(Guid.Empty).Id);
    }
}
