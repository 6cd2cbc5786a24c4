using System;
using System.IO;
using Servers;
using UnityEngine;

namespace Tests
{
    // Each test gets its own prefs folder; Dispose clears the engine and stops the stand-in server.
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsFolder;

        protected GameTest()
        {
            PrefsFolder = Path.Combine(Path.GetTempPath(), "taxi-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(PrefsFolder);
            PlayerPrefs.Folder = PrefsFolder;
        }

        public void Dispose()
        {
            Host.Reset();
            StandInServer.Stop();
            Directory.Delete(PrefsFolder, true);
        }
    }
}
