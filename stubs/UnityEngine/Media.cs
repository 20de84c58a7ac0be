// Stand-in for the Unity engine's media, network and device types. Nothing is drawn or played:
// animators, animations, particles and audio sources record what was asked and report it among
// the engine's events. WWW reads from the download server's replacement folder and Ping pings the
// host named by a setting, never the addresses that the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Font : Object { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.events.Add("sound: " + name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public static int StringToHash(string name)
        {
            int hash = name.Aggregate(17, (h, c) => unchecked(h * 31 + c));
            names[hash] = name;
            return hash;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0)
        {
            Engine.events.Add("animation: " + name + " plays " + names[stateNameHash]);
        }

        public void SetTrigger(string name) { Engine.events.Add("animation: " + this.name + " trigger " + name); }
        public void SetTrigger(int id) { SetTrigger(names[id]); }
    }

    public class Animation : Behaviour
    {
        public void Play() { Engine.events.Add("animation: " + name + " plays"); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play(bool withChildren = true)
        {
            isPlaying = true;
            Engine.events.Add("particles: " + name + " play");
        }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// The stand-in's bundle format: a text file with one "Type name" line for each asset it
    /// holds, "Scene Level 3" for a scene.
    /// </summary>
    public class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        internal readonly List<string> scenes = new List<string>();
        readonly List<string> assets = new List<string>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            var bundle = new AssetBundle { name = Path.GetFileName(path) };
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains(' ')))
            {
                if (line.StartsWith("Scene ")) bundle.scenes.Add(line.Substring(6));
                else bundle.assets.Add(line);
            }
            loaded.Add(bundle);
            return bundle;
        }

        public Object LoadAsset(string name, Type type)
        {
            if (!assets.Contains(type.Name + " " + name)) return null;
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            destroyed = true;
        }
    }

    /// <summary>Reads the URL's path from the folder named by GAME_SERVER_DIR; a missing file sets error.</summary>
    public class WWW : IDisposable
    {
        public readonly byte[] bytes;
        public readonly string error;
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            string folder = Environment.GetEnvironmentVariable("GAME_SERVER_DIR") ?? Path.Combine(AppContext.BaseDirectory, "server");
            string file = Path.Combine(folder, Uri.UnescapeDataString(new Uri(url).AbsolutePath.TrimStart('/')));
            if (File.Exists(file)) bytes = File.ReadAllBytes(file);
            else error = "404 Not Found: " + url;
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Pings the host named by GAME_PING_HOST (default 127.0.0.1), whatever address it is given;
    /// the result shows from the next frame: the time in whole milliseconds, at least 1 for a reply,
    /// -1 for none.
    /// </summary>
    public class Ping
    {
        readonly int frame = Time.frameCount;
        readonly int result = -1;

        public Ping(string address)
        {
            try
            {
                var reply = new System.Net.NetworkInformation.Ping().Send(Environment.GetEnvironmentVariable("GAME_PING_HOST") ?? "127.0.0.1", 1000);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) result = Math.Max(1, (int)reply.RoundtripTime);
            }
            catch (Exception)
            {
            }
        }

        public bool isDone { get { return Time.frameCount > frame; } }
        public int time { get { return isDone ? result : -1; } }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { }

        public void Call(string methodName, params object[] args)
        {
            throw new InvalidOperationException("AndroidJavaObject." + methodName + ": there is no Android device here");
        }
    }
}

namespace UnityEngine.Networking
{
    // GeneralSettings names this namespace in a using and calls nothing from it (it uses WWW); a
    // namespace exists only through a type, so it holds this empty one.
    internal static class NetworkingStandIn { }
}
