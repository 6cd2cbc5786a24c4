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

        // What the game printed while the action ran; an exception a script throws is printed, as Unity logs it.
        protected static string Logged(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }
    }
}
