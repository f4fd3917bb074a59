using System.Resources;

namespace ObveTec.IO
{
    /// <summary>
    /// Resources class over the embedded UIResource1.resx, the icon set UIcon falls back on.
    /// </summary>
    public class UIResource1
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Public, because UIcon finds it through Type.GetProperty, which sees public members only.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ObveTec.IO.UIResource1", typeof(UIResource1).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
