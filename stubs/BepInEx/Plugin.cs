// Stand-in for the BepInEx loader: the plugin base class, its attribute, and the loader that starts a plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; } = new ConfigFile();
    }

    public class PluginInfo
    {
        public BepInPlugin Metadata { get; internal set; }
        public BaseUnityPlugin Instance { get; internal set; }
    }
}

namespace BepInEx.Bootstrap
{
    /// <summary>Finds the plugin class of an assembly, starts it on its own object, and keeps the list of
    /// installed plugins.</summary>
    public static class Chainloader
    {
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        static GameObject manager;

        /// <summary>Another plugin is installed, with or without a running instance.</summary>
        public static PluginInfo Register(BepInPlugin metadata, BaseUnityPlugin instance = null)
        {
            var info = new PluginInfo { Metadata = metadata, Instance = instance };
            PluginInfos[metadata.GUID] = info;
            return info;
        }

        /// <summary>Creates the assembly's [BepInPlugin] class on the loader's object (which outlives worlds),
        /// so its Awake runs, and registers it.</summary>
        public static BaseUnityPlugin Load(Assembly assembly)
        {
            var type = assembly.GetTypes().First(t => t.IsSubclassOf(typeof(BaseUnityPlugin))
                && t.GetCustomAttribute<BepInPlugin>() != null);
            var metadata = type.GetCustomAttribute<BepInPlugin>();
            if (PluginInfos.TryGetValue(metadata.GUID, out var loaded) && loaded.Instance) return loaded.Instance;
            if (!manager)
            {
                manager = new GameObject("BepInEx_Manager");
                UnityEngine.Object.DontDestroyOnLoad(manager);
            }
            var plugin = (BaseUnityPlugin)manager.AddComponent(type);
            Register(metadata, plugin);
            Debug.Log($"[Info   :   BepInEx] Loading [{metadata.Name} {metadata.Version}]");
            return plugin;
        }
    }
}
