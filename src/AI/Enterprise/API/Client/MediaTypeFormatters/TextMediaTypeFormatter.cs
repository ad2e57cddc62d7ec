/*
 * Media type formatter that reads HTTP content typed text/plain or text/html into a plain string
 * and writes a string back out. CanReadType and CanWriteType refuse every other CLR type.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.MediaTypeFormatters;

public sealed class TextMediaTypeFormatter : MediaTypeFormatter
{
    public TextMediaTypeFormatter()
    {
        SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/plain"));
        SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));
    }

    public override async Task<object> ReadFromStreamAsync(Type type, Stream readStream, HttpContent content, IFormatterLogger formatterLogger)
    {
        // The whole body is decoded as UTF-8, whatever charset the content headers declare.
        using var reader = new StreamReader(readStream, Encoding.UTF8);
        return await reader.ReadToEndAsync();
    }

    public override Task WriteToStreamAsync(Type type, object value, Stream writeStream, HttpContent content, TransportContext transportContext, CancellationToken cancellationToken)
    {
        // The value is written as the UTF-8 bytes of its ToString result, with no byte order mark.
        var data = Encoding.UTF8.GetBytes(value.ToString()!);
        return writeStream.WriteAsync(data, 0, data.Length, cancellationToken);
    }

    public override bool CanReadType(Type type)
    {
        return type == typeof(string);
    }

    public override bool CanWriteType(Type type)
    {
        return type == typeof(string);
    }
}
