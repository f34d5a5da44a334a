using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GirlFriendDeck.Utilities
{
    /// <summary>
    /// 画像ユーティリティ
    /// </summary>
    internal static class ImageUtility
    {
        /// <summary>
        ///  スケールからリサイズ後の大きさを取得する
        /// </summary>
        public static Size GetScaleSize(Size originalSize, Size maxSize, double? scale)
        {
            // Returns the size after dividing by scale, then shrinks it to fit maxSize while
            // keeping the aspect ratio. A null scale means 1.0.
            double width, height;

            scale = scale ?? 1.0;
            //横幅基準
            width = originalSize.Width / scale.Value;

            // Example: original 2000x1000, max 800x800, scale 1. The width is capped to 800, which
            // gives scale 2.5 and a height of 400.
            if (width > maxSize.Width)
            {
                width = maxSize.Width;
                scale = originalSize.Width / width;
            }

            height = originalSize.Height / scale.Value;
            // If the height still overflows, the height sets the limit and the width is computed
            // again with the same ratio.
            if (height > maxSize.Height)
            {
                height = maxSize.Height;
                scale = originalSize.Height / height;
                width = originalSize.Width / scale.Value;
            }
            return new Size(width, height);
        }

        /// <summary>
        /// 画像取得(サイズ指定)
        /// </summary>
        public static BitmapImage LoadImage(string fileName, ref Size size)
        {
            // Missing or empty paths return null instead of throwing.
            if (string.IsNullOrEmpty(fileName) == false && File.Exists(fileName))
            {
                // The first decode only reads the pixel size, which is needed to compute the
                // decode dimensions for the second, scaled decode.
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new System.Uri(fileName);
                // OnLoad reads the whole file during EndInit, so the file is not held open after
                // loading.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.CreateOptions = BitmapCreateOptions.None;
                bitmap.EndInit();
                bitmap.Freeze();

                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new System.Uri(fileName);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.CreateOptions = BitmapCreateOptions.None;
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
                double width = size.Width;
                double height = size.Height;
                var ret = GetScaleSize(new Size(bitmap.PixelWidth, bitmap.PixelHeight), new Size(width, height), null);
                // Setting both decode dimensions fixes the output size. Because they come from
                // GetScaleSize, the aspect ratio is kept.
                image.DecodePixelWidth = (int)ret.Width;
                image.DecodePixelHeight = (int)ret.Height;
                image.EndInit();
                image.Freeze();
                return image;
            }
            return null;
        }

        /// <summary>
        /// 画像取得(サイズしていなし)
        /// </summary>
        public static BitmapImage LoadImage(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == false && File.Exists(fileName))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new System.Uri(fileName);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.CreateOptions = BitmapCreateOptions.None;
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
                image.EndInit();
                image.Freeze();
                return image;
            }
            return null;
        }
        
        /// <summary>
        /// Options starting with V set only the vertical alignment, and options starting with H
        /// only the horizontal one. Unknown strings leave the image unchanged.
        /// </summary>
        public static void SetBackgroundImageStretch(Image bgImage, string stretch)
        {
            switch (stretch)
            {
                case "VStretch":
                    bgImage.VerticalAlignment = VerticalAlignment.Stretch;
                    // Uniform fits the whole image; the other options fill the area and crop it.
                    bgImage.Stretch = Stretch.Uniform;
                    break;
                case "VTop":
                    bgImage.VerticalAlignment = VerticalAlignment.Top;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
                case "VCenter":
                    bgImage.VerticalAlignment = VerticalAlignment.Center;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
                case "VBottom":
                    bgImage.VerticalAlignment = VerticalAlignment.Bottom;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
                case "HLeft":
                    bgImage.HorizontalAlignment = HorizontalAlignment.Left;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
                case "HCenter":
                    bgImage.HorizontalAlignment = HorizontalAlignment.Center;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
                case "HRight":
                    bgImage.HorizontalAlignment = HorizontalAlignment.Right;
                    bgImage.Stretch = Stretch.UniformToFill;
                    break;
            }
        }
    }
}
