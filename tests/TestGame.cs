using System;
using System.IO;
using Servers;
using UnityEngine;

namespace Tests
{
    // Each test gets its own prefs folder; Dispose clears the engine and stops the stand-in server.
    public abstract class GameTest : IDisposable
    {
        private readonly string _prefsFolder;

        protected GameTest()
        {
            _prefsFolder = Path.Combine(Path.GetTempPath(), "taxi-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_prefsFolder);
            PlayerPrefs.Folder = _prefsFolder;
        }

        public void Dispose()
        {
            Host.Reset();
            StandInServer.Stop();
            StoreManager.Paid = false;
            Directory.Delete(_prefsFolder, true);
        }
    }
}
