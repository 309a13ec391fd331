using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Started with the other modules; the game reads no colours from it yet.
    /// </summary>
    public class ColorModule : TSingleton<ColorModule>
    {
        public void Init()
        {
            Log.i("InitColorModule.");
        }
    }
}
