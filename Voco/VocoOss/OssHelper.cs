using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace VocoOss
{
    /// <summary>
    /// Progress of one file of an upload: index of maxIndex files, its percent done, the bytes sent
    /// since the last report, so far and in all.
    /// </summary>
    public delegate void UploadProgress(int index, int maxIndex, int percentDone, long incrementTransferred, long transferredBytes, long totalBytes);

    /// <summary>
    /// The object storage client: puts a file into the bucket the storage token names, and reads
    /// a video's length.
    /// </summary>
    public class OssHelper
    {
        public class UploadResult
        {
            public bool bResult { get; set; }
            public string Url { get; set; } = "";
        }

        public class FileInfo
        {
            public string FilePath { get; set; }
            /// <summary>
            /// "Image" or "Video"; it names the folder the object goes to.
            /// </summary>
            public string Type { get; set; }
            public UploadResult result { get; set; }
        }

        private static readonly HttpClient httpClient = new HttpClient() { Timeout = TimeSpan.FromMinutes(30) };

        /// <summary>
        /// PUTs the file to {sEndpoint}/{sBucket}/{object}; the object's name is the type's folder,
        /// a new id and the file's extension. The result's Url is where the object is served.
        /// </summary>
        public static UploadResult PutObject(LORREVIA.GetOssTokenRsp token, FileInfo file, Action<long, long, long> progress)
        {
            var result = new UploadResult();
            string sObject = $"{(string.IsNullOrEmpty(file.Type) ? "file" : file.Type.ToLower())}/{DateTime.Now:yyyyMMdd}/{Guid.NewGuid():N}{Path.GetExtension(file.FilePath).ToLower()}";
            string sUrl = $"{token.sEndpoint.TrimEnd('/')}/{token.sBucket}/{sObject}";
            string sContentType = "application/octet-stream";

            using (var stream = File.OpenRead(file.FilePath))
            {
                var request = new HttpRequestMessage(HttpMethod.Put, sUrl);
                request.Content = new ProgressContent(stream, progress);
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(sContentType);
                using (var response = httpClient.Send(request))
                {
                    result.bResult = response.StatusCode == HttpStatusCode.OK;
                }
            }
            result.Url = result.bResult ? sUrl : "";
            return result;
        }

        /// <summary>
        /// The file's body sent in 64 KB pieces, reporting each: (this piece, sent so far, total).
        /// </summary>
        private class ProgressContent : HttpContent
        {
            private readonly Stream stream;
            private readonly Action<long, long, long> progress;

            public ProgressContent(Stream s, Action<long, long, long> p)
            {
                stream = s;
                progress = p;
            }

            protected override void SerializeToStream(Stream target, TransportContext context, CancellationToken cancellationToken)
            {
                var buffer = new byte[64 * 1024];
                long lSent = 0;
                int iRead;
                while ((iRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, iRead);
                    lSent += iRead;
                    progress?.Invoke(iRead, lSent, stream.Length);
                }
            }

            protected override Task SerializeToStreamAsync(Stream target, TransportContext context)
            {
                SerializeToStream(target, context, CancellationToken.None);
                return Task.CompletedTask;
            }

            protected override bool TryComputeLength(out long length)
            {
                length = stream.Length;
                return true;
            }
        }

        /// <summary>
        /// A video's length in seconds, from the movie header (moov/mvhd) of an mp4 file; 0 when
        /// the file has none or can't be read.
        /// </summary>
        public static long getVideoFileTime(string sFilePath)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(sFilePath)))
                {
                    long lEnd = reader.BaseStream.Length;
                    while (reader.BaseStream.Position + 8 <= lEnd)
                    {
                        long lStart = reader.BaseStream.Position;
                        long lSize = ReadUInt32(reader);
                        string sType = Encoding.ASCII.GetString(reader.ReadBytes(4));
                        if (lSize == 1)
                        {
                            lSize = (long)ReadUInt64(reader);
                        }
                        else if (lSize == 0)
                        {
                            lSize = lEnd - lStart;
                        }
                        if (sType == "moov")
                        {
                            // Into the movie box: its children follow.
                            lEnd = lStart + lSize;
                            continue;
                        }
                        if (sType == "mvhd")
                        {
                            int iVersion = reader.ReadByte();
                            reader.ReadBytes(3);
                            // Version 1 holds 64-bit times, version 0 32-bit ones.
                            reader.ReadBytes(iVersion == 1 ? 16 : 8);
                            long lTimeScale = ReadUInt32(reader);
                            long lDuration = iVersion == 1 ? (long)ReadUInt64(reader) : ReadUInt32(reader);
                            return lTimeScale == 0 ? 0 : lDuration / lTimeScale;
                        }
                        if (lSize < 8)
                        {
                            break;
                        }
                        reader.BaseStream.Position = lStart + lSize;
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        private static uint ReadUInt32(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private static ulong ReadUInt64(BinaryReader reader)
        {
            return (ulong)ReadUInt32(reader) << 32 | ReadUInt32(reader);
        }
    }
}
