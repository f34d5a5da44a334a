/*
 * Caches small-size images by file name so that repeated requests reuse one ImageSource.
 * LoadSmallImage returns a cached image or loads it on a miss and stores it. LoadSmallImageByCache
 * only reads the cache and never loads. One lock guards the shared dictionary, but loading runs
 * outside the lock so other callers are not held up during file access.
 */
using GirlFriendDeck.Utilities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GirlFriendDeck
{
    /// <summary>
    /// ガールフレンドデッキツールが使用する画像の管理クラス。
    /// </summary>
    public static class ImageManager
    {
        /// <summary>
        /// 読み込んだ小サイズ画像のコレクション
        /// </summary>
        private static Dictionary<string, ImageSource> smallImageList = new Dictionary<string, ImageSource>();

        /// <summary>
        /// スレッドロック オブジェクト
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// 小サイズ画像の読み込みメソッド
        /// </summary>
        /// <param name="fileName">読み込み対象のファイル名</param>
        /// <returns>ファイルから作成した Image オブジェクト</returns>
        public static ImageSource LoadSmallImage(string fileName)
        {
            // A null or empty name returns null and never touches the cache.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            // 所持しているかどうかチェック
            lock (lockObj)
            {
                if (smallImageList.ContainsKey(fileName))
                {
                    return smallImageList[fileName];
                }
            }

            // 所持していなかったら取得する
            var smallSize = new Size(320, 320);
            // Two threads that miss on the same name can both load it here. The second check below
            // keeps only the first result in the cache, but each caller returns the image it
            // loaded itself.
            var image = ImageUtility.LoadImage(fileName, ref smallSize);
            lock (lockObj)
            {
                if (!smallImageList.ContainsKey(fileName))
                {
                    // The loader's result is stored whatever it is, null included, so a later call
                    // returns it from the cache without loading again.
                    smallImageList.Add(fileName, image);
                }
            }

            return image;
        }

        /// <summary>
        /// 小サイズ画像の読み込みメソッド。キャッシュが無い場合には null を返す。
        /// </summary>
        /// <param name="fileName">読み込み対象のファイル名</param>
        /// <returns>Imageキャッシュから取得したImageオブジェクト。キャッシュが無い場合には null を返す。</returns>
        public static ImageSource LoadSmallImageByCache(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            // 所持しているかどうかチェック
            lock (lockObj)
            {
                if (smallImageList.ContainsKey(fileName))
                {
                    return smallImageList[fileName];
                }
            }

            // A cache miss returns null, the same as an empty name, so a caller cannot tell the
            // two apart. LoadSmallImage is the loading fallback.
            return null;
        }
    }
}
