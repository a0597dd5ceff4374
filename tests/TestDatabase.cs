using System;
using System.IO;
using System.Runtime.CompilerServices;
using TuberankModels;
using Xunit;

// DBManager.DBPath is one static setting, so the classes take turns on one file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class TestDatabase
    {
        // Every run starts on a new file in a new temporary folder, built by DBManager's schema.
        [ModuleInitializer]
        internal static void UseNewFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            DBManager.DBPath = Path.Combine(dir, "test.db");
        }
    }
}
