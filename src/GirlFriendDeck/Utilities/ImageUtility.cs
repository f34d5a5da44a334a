/*
 * Loads image files as frozen BitmapImages and sets background layout on Image controls. LoadImage
 * with a size first decodes the file at full size to learn its pixel dimensions. It passes them to
 * GetScaleSize to fit within the given bounds, then decodes the file again at that pixel size; the
 * other overload decodes at full size. Both overloads return null when the name is empty or the
 * file does not exist. Both use OnLoad caching, so the file is read fully at load time.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GirlFriendDeck.Utilities
{
	internal static class ImageUtility
	{
		/// <summary>
		/// Divides the original size by scale; if the width then exceeds maxSize, it pins the width
		/// and recomputes scale from it. The height is checked the same way, and if it is pinned,
		/// the width is recomputed from the new scale so the aspect ratio holds. Example: 800x1200
		/// into 400x400 with no scale gives width 400 and scale 2, so height 600. That height
		/// exceeds 400, so scale becomes 3 and the result is about 266.7x400. With no scale given,
		/// an image already within bounds keeps its size.
		/// </summary>
		public static Size GetScaleSize( Size originalSize, Size maxSize, double? scale )
		{
			scale = scale ?? 1.0;
			var xVale = originalSize.Width / scale.Value;
			if( xVale > maxSize.Width ) {
				xVale = maxSize.Width;
				scale = originalSize.Width / xVale;
			}

			var yVale = originalSize.Height / scale.Value;
			if( yVale > maxSize.Height ) {
				yVale = maxSize.Height;
				scale = originalSize.Height / yVale;
				xVale = originalSize.Width / scale.Value;
			}

			return new Size( xVale, yVale );
		}

		// 画像読み込み
		public static BitmapImage LoadImage( string fileName, ref System.Windows.Size size )
		{
			if( !string.IsNullOrEmpty( fileName ) && File.Exists( fileName ) ) {
				// This first decode is used only to read PixelWidth and PixelHeight for the
				// scaling calculation.
				BitmapImage originBitmapImage = new BitmapImage();
				originBitmapImage.BeginInit();
				originBitmapImage.UriSource = new Uri( fileName );
				originBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				originBitmapImage.CreateOptions = BitmapCreateOptions.None;
				originBitmapImage.EndInit();
				originBitmapImage.Freeze();

				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.UriSource = new Uri( fileName );
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.CreateOptions = BitmapCreateOptions.None;
				RenderOptions.SetBitmapScalingMode( bitmapImage, BitmapScalingMode.HighQuality );

				// size is passed by ref but only read here; its width and height are the bounds
				// for the decoded image.
				var mWidth = size.Width;
				var mHeight = size.Height;
				var scaleSize = GetScaleSize(
					new Size( originBitmapImage.PixelWidth, originBitmapImage.PixelHeight ),
					new Size( mWidth, mHeight ), null );
				// The cast to int truncates, so 266.7 becomes 266. Because both dimensions are
				// set, the decoded size is exactly this pair.
				bitmapImage.DecodePixelWidth = (int)scaleSize.Width;
				bitmapImage.DecodePixelHeight = (int)scaleSize.Height;
				bitmapImage.EndInit();
				bitmapImage.Freeze();

				return bitmapImage;
			}
			return null;
		}

		// 画像読み込み
		public static BitmapImage LoadImage( string fileName )
		{
			if( !string.IsNullOrEmpty( fileName ) && File.Exists( fileName ) ) {
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.UriSource = new Uri( fileName );
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.CreateOptions = BitmapCreateOptions.None;
				RenderOptions.SetBitmapScalingMode( bitmapImage, BitmapScalingMode.HighQuality );
				bitmapImage.EndInit();
				bitmapImage.Freeze();

				return bitmapImage;
			}
			return null;
		}

		// 背景画像ストレッチ
		public static void SetBackgroundImageStretch( System.Windows.Controls.Image bgImage, string stretch )
		{
			// Vertical keys change only VerticalAlignment and horizontal keys change only
			// HorizontalAlignment, so the other alignment keeps its earlier value. VStretch uses
			// Uniform and the other keys use UniformToFill; an unknown key changes nothing.
			switch( stretch ) {
				case "VStretch":
					bgImage.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					bgImage.Stretch = System.Windows.Media.Stretch.Uniform;
					break;
				case "VTop":
					bgImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
				case "VCenter":
					bgImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
				case "VBottom":
					bgImage.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
				case "HLeft":
					bgImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
				case "HCenter":
					bgImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
				case "HRight":
					bgImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					bgImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
					break;
			}
		}
	}
}
