using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GirlFriendDeck.Tests
{
    /// <summary>
    /// Points GirlFriendCommon.Utility's data folder at a fresh temporary folder before a test of
    /// the "Files" collection touches a file; the program keeps every file beside its executable.
    /// </summary>
    public sealed class DataFolder
    {
        public static readonly string Path = Create();

        public DataFolder()
        {
            Clear();
        }

        /// <summary>Empties the folder, so that each test class starts as on a first run.</summary>
        public static void Clear()
        {
            foreach (var dir in Directory.GetDirectories(Path))
            {
                Directory.Delete(dir, true);
            }
            foreach (var file in Directory.GetFiles(Path))
            {
                File.Delete(file);
            }
        }

        static string Create()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GirlFriendDeck.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            typeof(GirlFriendCommon.Utility)
                .GetField("basePath", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, path);
            return path;
        }
    }

    [CollectionDefinition("Files")]
    public sealed class FilesCollection : ICollectionFixture<DataFolder>
    {
    }
}
