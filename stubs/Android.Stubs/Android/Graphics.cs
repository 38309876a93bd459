// Stands in for android.graphics (Mono.Android's Android.Graphics): Bitmap and BitmapFactory decode,
// scale and compress for real on SkiaSharp; Color, Typeface and Canvas as the renderers use them.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent
        {
            get { return new Color(0); }
        }

        public int ToArgb()
        {
            return argb;
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public sealed class Typeface
    {
        Typeface(string familyName)
        {
            FamilyName = familyName;
        }

        public static Typeface SansSerif { get; } = new Typeface("sans-serif");

        public string FamilyName { get; }
    }

    public class Canvas
    {
    }

    public sealed class Bitmap
    {
        public enum CompressFormat
        {
            Jpeg,
            Png,
            Webp,
        }

        internal Bitmap(SKBitmap pixels)
        {
            Pixels = pixels;
        }

        internal SKBitmap Pixels { get; }

        /// <summary>The bitmap scaled to the given size; without filter the nearest pixel is taken, with it pixels are blended.</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));
            if (dstWidth <= 0 || dstHeight <= 0)
                throw new ArgumentException("width and height must be > 0");
            var info = new SKImageInfo(dstWidth, dstHeight, src.Pixels.ColorType, src.Pixels.AlphaType);
            var sampling = new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest);
            return new Bitmap(src.Pixels.Resize(info, sampling));
        }

        /// <summary>Writes the bitmap to <paramref name="stream"/> in the format at <paramref name="quality"/> (0-100); false if it cannot be encoded.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (quality < 0 || quality > 100)
                throw new ArgumentException("quality must be 0..100");
            SKEncodedImageFormat encoded = format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg
                : format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Webp;
            return Pixels.Encode(stream, encoded, quality);
        }

        /// <summary>Frees the pixels; the bitmap cannot be used afterwards.</summary>
        public void Recycle()
        {
            Pixels.Dispose();
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The image (JPEG, PNG, WebP, ...) in <paramref name="data"/>; null if it cannot be decoded.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using (SKData bytes = SKData.CreateCopy(new ReadOnlySpan<byte>(data, offset, length)))
            {
                SKBitmap pixels = SKBitmap.Decode(bytes);
                return pixels == null ? null : new Bitmap(pixels);
            }
        }

        /// <summary>An empty (transparent) 1x1 bitmap.</summary>
        internal static Bitmap Blank()
        {
            return new Bitmap(new SKBitmap(1, 1));
        }
    }
}
