/*
 * Writes an error report to a new text file under a Log folder, creating the folder when needed.
 * The Exception overload reduces the exception to one message and one stack trace and passes them
 * to the string overload. That overload writes the version, title and body, and it swallows any
 * failure.
 */
using System;
using System.IO;
using System.Text;

namespace GirlFriendDeck
{
    /// <summary>
    /// ガールフレンドデッキツールにてエラーが出たとき、Log フォルダにエラーログを出力する。
    /// </summary>
    internal static class GFLogger
    {
        /// <summary>
        /// エラーログを出力する
        /// </summary>
        /// <param name="ex">出力する対象のException</param>
        public static void WriteErrorLog(Exception ex)
        {
            // Only one level is written. When an inner exception exists, its message and trace
            // replace the outer ones, and deeper inner exceptions are not included.
            if (ex.InnerException != null)
            {
                WriteErrorLog(ex.InnerException.Message, ex.InnerException.StackTrace);
            }
            else
            {
                WriteErrorLog(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// エラーログを出力する
        /// </summary>
        /// <param name="title">出力するタイトル</param>
        /// <param name="log">出力する文言</param>
        public static void WriteErrorLog(string title, string log)
        {
            // Any failure while building or writing the file is caught and dropped, so logging
            // never throws to the caller.
            try
            {
                var body = new StringBuilder();

                // 汎用情報
                body.AppendLine(GirlFriendCommon.Utility.Version);
                // タイトル
                body.AppendLine(title);
                // 本文
                body.AppendLine(log);

                //ファイル生成
                if (!Directory.Exists(GirlFriendCommon.Utility.GetFilePath("Log")))
                {
                    Directory.CreateDirectory(GirlFriendCommon.Utility.GetFilePath("Log"));
                }
                // WriteAllText replaces any existing file of the same name, and each name is
                // unique only to the millisecond.
                File.WriteAllText(GirlFriendCommon.Utility.GetFilePath(Path.Combine("Log", GetFileName())), body.ToString());
            }
            catch
            {
            }
        }

        private static string GetFileName()
        {
            // The yyMMddHHmmssfff stamp has 15 digits, from a two-digit year down to milliseconds,
            // so names sort by time within a century.
            return "ErrorLog_" + DateTime.Now.ToString("yyMMddHHmmssfff") + ".txt";
        }
    }
}
