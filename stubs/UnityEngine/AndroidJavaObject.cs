// Stand-in for Android's Java bridge (AndroidJavaObject) and the Java classes the scripts reach through it: Unity's player
// (currentActivity) and the Adad banner plug-in. There is no Android here: every call is logged through Debug.Log and goes
// to a small C# stand-in of the named Java class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // What a stand-in Java object or class answers: methods and static fields by name, as Java's reflection finds them.
        internal interface IJava
        {
            object Call(string method, object[] args);
            object GetStatic(string field);
        }

        // The Java classes this machine knows (their static side); any other name fails as Java's class loader would.
        private static readonly Dictionary<string, IJava> Classes = new Dictionary<string, IJava>
        {
            { UnityPlayerClass.Name, new UnityPlayerClass() },
            { AdadUnityPlugin.Name, new AdadUnityPluginClass() },
        };

        internal readonly string ClassName;
        private readonly IJava _java;

        internal AndroidJavaObject(string className, IJava java)
        {
            ClassName = className;
            _java = java;
        }

        internal static IJava FindClass(string className)
        {
            IJava java;
            if (!Classes.TryGetValue(className, out java))
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return java;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        internal object Invoke(string methodName, object[] args)
        {
            Debug.Log("[Java] " + ClassName + "." + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(Describe)) + ")");
            return _java.Call(methodName, args ?? new object[0]);
        }

        internal object Field(string fieldName)
        {
            Debug.Log("[Java] " + ClassName + "." + fieldName);
            return _java.GetStatic(fieldName);
        }

        private static string Describe(object arg)
        {
            if (arg is AndroidJavaObject)
            {
                return ((AndroidJavaObject)arg).ClassName;
            }
            if (arg is AndroidJavaProxy)
            {
                return ((AndroidJavaProxy)arg).javaInterface;
            }
            return arg == null ? "null" : arg.ToString();
        }

        private static Exception NoSuchMethod(string className, string method)
        {
            return new Exception("java.lang.NoSuchMethodError: " + className + "." + method);
        }

        // com.unity3d.player.UnityPlayer: its static currentActivity is the game's activity.
        private class UnityPlayerClass : IJava
        {
            public const string Name = "com.unity3d.player.UnityPlayer";

            private readonly AndroidJavaObject _activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", new Activity());

            public object Call(string method, object[] args)
            {
                throw NoSuchMethod(Name, method);
            }

            public object GetStatic(string field)
            {
                if (field == "currentActivity")
                {
                    return _activity;
                }
                throw new Exception("java.lang.NoSuchFieldError: " + Name + "." + field);
            }
        }

        // The activity is only handed to the plug-in, which takes it as its context.
        private class Activity : IJava
        {
            public object Call(string method, object[] args)
            {
                throw NoSuchMethod("com.unity3d.player.UnityPlayerActivity", method);
            }

            public object GetStatic(string field)
            {
                throw new Exception("java.lang.NoSuchFieldError: " + field);
            }
        }

        // ir.adad.client.AdadUnityPlugin's static side: getInstance returns the one plug-in object.
        private class AdadUnityPluginClass : IJava
        {
            public object Call(string method, object[] args)
            {
                if (method == "getInstance")
                {
                    return new AndroidJavaObject(AdadUnityPlugin.Name, AdadUnityPlugin.Instance);
                }
                throw NoSuchMethod(AdadUnityPlugin.Name, method);
            }

            public object GetStatic(string field)
            {
                throw new Exception("java.lang.NoSuchFieldError: " + AdadUnityPlugin.Name + "." + field);
            }
        }

        // The Adad plug-in: a banner or interstitial loads as soon as it is asked for and reports through the listener
        // proxy the script passed, calling its methods by name as Java does.
        public class AdadUnityPlugin : IJava
        {
            public const string Name = "ir.adad.client.AdadUnityPlugin";

            public static AdadUnityPlugin Instance = new AdadUnityPlugin();

            public bool Initialized;
            public bool BannerCreated;
            public bool BannerEnabled;
            public string BannerPosition;

            private bool _interstitialReady;
            private AndroidJavaProxy _interstitialListener;

            object IJava.Call(string method, object[] args)
            {
                switch (method)
                {
                    case "initializeAdad":
                        Initialized = true;
                        return null;
                    case "createBannerAds":
                        NeedInitialized(method);
                        BannerCreated = true;
                        BannerEnabled = true;
                        BannerPosition = args[1] + " " + args[2];
                        ((AndroidJavaProxy)args[3]).Invoke("onAdLoaded", new object[0]);
                        return null;
                    case "disableBannerAds":
                        NeedInitialized(method);
                        BannerEnabled = false;
                        return null;
                    case "enableBannerAds":
                        NeedInitialized(method);
                        BannerEnabled = BannerCreated;
                        return null;
                    case "prepareInterstitial":
                        NeedInitialized(method);
                        _interstitialListener = (AndroidJavaProxy)args[0];
                        _interstitialReady = true;
                        _interstitialListener.Invoke("onAdLoaded", new object[0]);
                        return null;
                    case "showInterstitial":
                        NeedInitialized(method);
                        if (_interstitialReady)
                        {
                            _interstitialReady = false;
                            _interstitialListener.Invoke("onInterstitialAdDisplayed", new object[0]);
                            _interstitialListener.Invoke("onInterstitialClosed", new object[0]);
                        }
                        return null;
                }
                throw NoSuchMethod(Name, method);
            }

            object IJava.GetStatic(string field)
            {
                throw new Exception("java.lang.NoSuchFieldError: " + Name + "." + field);
            }

            private void NeedInitialized(string method)
            {
                if (!Initialized)
                {
                    throw new Exception("java.lang.IllegalStateException: Adad is not initialized before " + method);
                }
            }
        }
    }
}
