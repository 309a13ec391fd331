using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// InitModuleNode starts it with the other modules; nothing reads colours from it.
    /// </summary>
    public class ColorModule : TSingleton<ColorModule>
    {
        public void Init()
        {
            Log.i("InitColorModule.");
        }
    }
}
