// Stand-in for Plugin.Media (CrossMedia): the "camera" hands back the image file named by
// RALBETO_CAMERA_IMAGE (no default). The camera is available only while that file exists;
// without it TakePhotoAsync returns null, as a cancelled shot does. There is no photo album here,
// so SaveToAlbum is accepted and not acted on.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
    }

    // A taken photo. GetStream opens a new stream on the file on every call; after Dispose it
    // throws ObjectDisposedException.
    public class MediaFile : IDisposable
    {
        bool disposed;

        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(MediaFile));
            return File.OpenRead(Path);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static IMedia current;

        // Settable so tests can put in their own.
        public static IMedia Current
        {
            get => current ??= new MediaImplementation();
            set => current = value;
        }
    }

    public class MediaImplementation : IMedia
    {
        static string ImagePath => Environment.GetEnvironmentVariable("RALBETO_CAMERA_IMAGE");

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsCameraAvailable => !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);

        public bool IsTakePhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult(IsCameraAvailable ? new MediaFile(ImagePath) : null);
        }
    }
}
