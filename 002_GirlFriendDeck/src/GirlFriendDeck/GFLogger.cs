using System;
using System.IO;
using System.Text;
using GirlFriendCommon;


namespace GirlFriendDeck
{
    static class GFLogger
    {
        public static void WriteErrorLog(Exception ex)
        {
            // Logs the first inner exception in place of the outer one; deeper levels are not
            // unwrapped.
            if(ex.InnerException != null)
            {
                WriteErrorLog(ex.InnerException.Message, ex.InnerException.StackTrace);
            }
            else
            {
                WriteErrorLog(ex.Message, ex.StackTrace);
            }
        }
        public static void WriteErrorLog(string title, string log)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(Utility.Version);
            sb.AppendLine(title);
            sb.AppendLine(log);
            // WriteAllText fails if the folder is missing.
            if (System.IO.Directory.Exists(Utility.GetFilePath("Log")) == false)
            {
                System.IO.Directory.CreateDirectory(Utility.GetFilePath("Log"));
            }
            System.IO.File.WriteAllText(Utility.GetFilePath(System.IO.Path.Combine("Log", GetFileName())), sb.ToString());
        }
        private static string GetFileName()
        {
            // Two logs in the same millisecond get the same name, and the later overwrites the
            // earlier.
            return "ErrorLog_" + DateTime.Now.ToString("yyMMddHHmmssfff") + ".txt";
        }
    }
}
