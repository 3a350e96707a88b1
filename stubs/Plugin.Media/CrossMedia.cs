// Stand-in for the Plugin.Media package's camera: no camera; a photo is a tiny white PNG and a video a
// small blank file, written under the options' Directory/Name in the app's data folder.
using System.IO.Compression;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Camera();
    }

    class Camera : IMedia
    {
        public bool IsCameraAvailable => true;
        public bool IsTakeVideoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>
        /// No camera screen opens, and the camera, CompressionQuality and token options are
        /// ignored; Plugin.Media lets the user take the picture and returns null if they cancel.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) =>
            Task.FromResult(Save(options, "photo.png", Png(4, 4)));

        public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options, CancellationToken token = default) =>
            Task.FromResult(Save(options, "video.mp4", new byte[16]));

        static MediaFile Save(StoreMediaOptions options, string name, byte[] data)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), options.Directory ?? "");
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, options.Name ?? name);
            File.WriteAllBytes(path, data);
            return new MediaFile(path);
        }

        static byte[] Png(int width, int height)
        {
            var rows = new byte[height * (1 + 3 * width)];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = i % (1 + 3 * width) == 0 ? (byte)0 : (byte)255;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(rows);
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write([137, 80, 78, 71, 13, 10, 26, 10]);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", []);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, body);
            data.CopyTo(body, 4);
            uint crc = ~0u;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
            }
            var number = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }
}
