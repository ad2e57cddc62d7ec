/*
 * Wraps another HttpContent so that writing it to a request stream reports upload progress. The
 * constructor copies the inner headers once, serialization copies the inner stream in chunks of
 * bufferSize bytes, and disposal also disposes the inner content.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Base
{
    internal sealed class StreamContentWithProgress : HttpContent
    {
        private readonly HttpContent _content;
        private readonly int _bufferSize;
        private readonly Action<long, long> _progress;

        public StreamContentWithProgress(HttpContent content, Action<long, long> progress, int bufferSize)
        {
            // A zero size would make every read return 0 and end the copy with nothing sent.
            if (bufferSize <= 0)
                throw new ArgumentOutOfRangeException(nameof(bufferSize));
            _content = content ?? throw new ArgumentNullException(nameof(content));
            _bufferSize = bufferSize;
            _progress = progress;

            // Headers are copied at construction, so later changes to the inner content's headers
            // are not reflected here.
            foreach (var h in content.Headers)
            {
                Headers.Add(h.Key, h.Value);
            }
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            return Task.Run(async () =>
            {
                var buffer = new Byte[_bufferSize];
                // size stays 0 when the inner content declares no length.
                TryComputeLength(out long size);
                long uploaded = 0;

                using (var contentStream = await _content.ReadAsStreamAsync())
                {
                    while (true)
                    {
                        var length = await contentStream.ReadAsync(buffer, 0, buffer.Length);
                        if (length <= 0) break;

                        uploaded += length;
                        // Progress is reported after each read and before that chunk is written.
                        // For example, 10000 bytes with a 4096-byte buffer, if each read fills it,
                        // reports 4096, 8192 and 10000 against a size of 10000.
                        _progress?.Invoke(uploaded, size);

                        await stream.WriteAsync(buffer, 0, length);
                        await stream.FlushAsync();
                    }
                }

                await stream.FlushAsync();
            });
        }

        /// <summary>
        /// Reports a length only when the inner content declares one; otherwise the length is
        /// unknown and 0 is returned in the out parameter.
        /// </summary>
        protected override bool TryComputeLength(out long length)
        {
            length = _content.Headers.ContentLength.GetValueOrDefault();
            return _content.Headers.ContentLength.HasValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The wrapper owns the inner content and disposes it along with itself.
                _content.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
