// Stand-in for Mono.Android's Android.Graphics (colours, paint flags, bitmaps decoded and encoded with SkiaSharp) and Android.Graphics.Drawables.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		readonly int _argb;

		public Color(int argb)
		{
			_argb = argb;
		}

		public Color(int r, int g, int b) : this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			_argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public int ToArgb() => _argb;

		public static Color Black => new Color(0, 0, 0);

		public static Color White => new Color(255, 255, 255);

		public static Color Red => new Color(255, 0, 0);

		public static Color Transparent => new Color(0);

		// "#RRGGBB", "#AARRGGBB" (and the resource forms "#RGB", "#ARGB") or a colour name.
		public static Color ParseColor(string colorString)
		{
			if (colorString.StartsWith("#"))
			{
				var h = colorString.Substring(1);
				// Short forms are expanded by doubling each digit, so "#F80" becomes FF8800.
				// Android's parseColor itself rejects them.
				if (h.Length <= 4)
					h = string.Concat(h.Select(c => new string(c, 2)));
				var v = uint.Parse(h, NumberStyles.HexNumber);
				return new Color(unchecked((int)(h.Length == 6 ? v | 0xFF000000 : v)));
			}
			// Only these four names are known here. Android also accepts others such as blue and
			// gray, which throw here.
			return colorString.ToLowerInvariant() switch
			{
				"black" => Black,
				"white" => White,
				"red" => Red,
				"transparent" => Transparent,
				_ => throw new ArgumentException("Unknown color: " + colorString),
			};
		}

		public bool Equals(Color other) => _argb == other._argb;

		public override bool Equals(object obj) => obj is Color c && Equals(c);

		public override int GetHashCode() => _argb;

		public override string ToString() => "#" + _argb.ToString("X8");
	}

	[Flags]
	public enum PaintFlags
	{
		UnderlineText = 8,
		StrikeThruText = 16,
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			Mode(string name)
			{
				Value = name;
			}

			public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
		}
	}

	public class Rect : Java.Lang.Object
	{
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		internal readonly SKBitmap Sk;

		internal Bitmap(SKBitmap sk)
		{
			Sk = sk;
		}

		public int Width => Sk.Width;

		public int Height => Sk.Height;

		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None));

		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			using var image = SKImage.FromBitmap(Sk);
			using var data = image.Encode(format.Format, quality);
			data?.SaveTo(stream);
			return data != null;
		}

		protected override void Dispose(bool disposing) => Sk.Dispose();

		public sealed class CompressFormat : Java.Lang.Object
		{
			internal readonly SKEncodedImageFormat Format;

			CompressFormat(SKEncodedImageFormat format)
			{
				Format = format;
			}

			public static CompressFormat Png { get; } = new CompressFormat(SKEncodedImageFormat.Png);
		}
	}

	// Null when the data is not a picture.
	public class BitmapFactory : Java.Lang.Object
	{
		static Bitmap Wrap(SKBitmap sk) => sk == null ? null : new Bitmap(sk);

		/// <summary>
		/// outPadding and opts are ignored, whereas Android applies decode options such as sample
		/// size.
		/// </summary>
		public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) => Wrap(SKBitmap.Decode(stream));

		public class Options : Java.Lang.Object
		{
			public bool InPurgeable { get; set; }
		}
	}
}

namespace Android.Graphics.Drawables
{
	// A placeholder.
	public class Drawable : Java.Lang.Object
	{
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}
