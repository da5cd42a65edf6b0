using System.Drawing;
using System.Resources;

namespace DalroRo.Properties
{
    /// <summary>
    /// The images of DalroRo (Resources/Resources.resx, embedded as DalroRo.Properties.Resources).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DalroRo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>Sprite strip of the light blue busy animation (square frames).</summary>
        internal static Bitmap Progress_LightBlue_bmp_64
        {
            get { return (Bitmap)ResourceManager.GetObject("Progress_LightBlue_bmp_64"); }
        }

        /// <summary>Sprite strip of the dark yellow busy animation (square frames).</summary>
        internal static Bitmap Progress_DarkYellow_bmp_64
        {
            get { return (Bitmap)ResourceManager.GetObject("Progress_DarkYellow_bmp_64"); }
        }
    }
}
