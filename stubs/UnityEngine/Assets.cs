// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
// Nothing is drawn: materials, renderers and particle systems only keep their settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        Material()
        {
        }

        /// <summary>
        /// A copy that keeps its own colours.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return _colors[name];
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            return new Font { name = fontname };
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset whose file, of any extension, lies at path under the Resources folder of the
        /// build output; null where there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0)
            {
                return null;
            }
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(file);
            return asset;
        }
    }

    /// <summary>
    /// Remembers whether it plays and its main settings; no particles are simulated.
    /// </summary>
    public class ParticleSystem : Component
    {
        bool _playing;
        float _gravityModifier;
        Color _startColor;

        public bool isPlaying { get { return _playing; } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play()
        {
            _playing = true;
        }

        public void Pause()
        {
            _playing = false;
        }

        /// <summary>
        /// Would remove the particles already emitted; none are simulated.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// A view of the system's main settings: setting through a copy changes the system.
        /// </summary>
        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float gravityModifier { get { return _system._gravityModifier; } set { _system._gravityModifier = value; } }
            public Color startColor { get { return _system._startColor; } set { _system._startColor = value; } }
        }
    }
}
