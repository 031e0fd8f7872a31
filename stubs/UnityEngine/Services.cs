// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application, SystemInfo, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float unscaledTime => (float)Engine.unscaledNow;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        // True during the frame after Engine.Press.
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
    }

    public static class Application
    {
        // The host may set these; Engine.Reset puts platform back to LinuxPlayer.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "com.example.game";
    }

    public static class SystemInfo
    {
        static string deviceId;

        // Stable on one machine: a hash of /etc/machine-id, or of the machine name.
        public static string deviceUniqueIdentifier => deviceId ??= Hash();

        static string Hash()
        {
            string seed = "";
            try { seed = File.ReadAllText("/etc/machine-id").Trim(); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            if (seed == "") seed = Environment.MachineName;
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
        }
    }

    public static class Resources
    {
        // What the host registered under path (a component type finds it on a registered GameObject), or null.
        public static T Load<T>(string path) where T : Object
        {
            if (path == null || !Engine.resources.TryGetValue(path, out var asset) || asset == null) return null;
            if (asset is T found) return found;
            return asset is GameObject go ? go.GetComponent<T>() : null;
        }

        // All live GameObjects (or components), scene and assets.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in Engine.objects)
            {
                if (o.dying) continue;
                if (o is T t) list.Add(t);
                else foreach (var c in o.components) if (c is T ct) list.Add(ct);
            }
            return list.ToArray();
        }
    }
}
