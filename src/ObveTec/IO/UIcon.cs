using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ObveTec.IO {
    /// <summary>
    /// Gets an icon resource from the caller assembly
    /// </summary>
    public class UIcon
    {
        /// <summary>
        /// Each state maps to a resource name suffix in ConvertResourceName.
        /// </summary>
        public enum IconState { Idle, Hover, Active, Inverted }
        public static int DPI { get; set; } = 96;

        /// <summary>
        /// Get an icon by name, the icon loader will first attempt to speicific resource assemly, then falling back on caller's exe resource
        /// </summary>
        /// <param name="resource">Icon resource assembly</param>
        /// <param name="name">Icon name</param>
        /// <param name="size">Icon size (16px, 32px, 48px, unused)</param>
        /// <param name="iconState">Idle, Hover, Active or Inverted, append -1 -2, -3 to file name, other variations, other variations will be ignored</param>
        /// <returns>Bitmap as System.Drawing.Image</returns>
        public static Image GetIcon(Type resource, string name, int size, IconState iconState)
        {
            //size is ignored
            return GetIcon(resource, name, iconState);
        }
        /// <summary>
        /// Get an icon by name, the icon loader will first attempt to speicific resource assemly, then falling back on caller's exe resource
        /// </summary>
        /// <param name="resource">Icon resource assembly</param>
        /// <param name="name">Icon name</param>
        /// <param name="iconState">Idle, Hover, Active or Inverted, append -1 -2, -3 to file name, other variations, other variations will be ignored</param>
        /// <returns>Bitmap as System.Drawing.Image</returns>
        public static Image GetIcon(Type resource, string name, IconState iconState = IconState.Idle)
        {
            // Looks in the given resources class first and falls back to UIResource1 under the
            // same converted name; returns null if neither has a bitmap.
            string resource_name = ConvertResourceName(name, iconState);
            Bitmap image = GetBitmapResource(resource, resource_name);
            if (image != null) { return image; }
            
            image = GetBitmapResource(typeof(UIResource1), resource_name); //use the generated resx class
            if (image != null) { return image; }

            return null; //no image
        }

        /// <summary>
        /// Get an icon by name, fall back icon must be created
        /// </summary>
        /// <param name="name">Icon name</param>
        /// <param name="size">Icon size (16px, 32px, 48px, unused)</param>
        /// <param name="iconState">Idle, Hover, Active or Inverted, append -1 -2, -3 to file name, other variations, other variations will be ignored</param>
        /// <returns>Bitmap as System.Drawing.Image</returns>
        public static Image GetIcon(string name, int size, IconState iconState)
        {
            //size is ignored
            return GetIcon(name, iconState);
        }

        /// <summary>
        /// Get an icon by name, fall back icon must be created
        /// </summary>
        /// <param name="name">Icon name</param>
        /// <param name="iconState">Idle, Hover, Active or Inverted, append -1 -2, -3 to file name, other variations, other variations will be ignored</param>
        /// <returns>Bitmap as System.Drawing.Image</returns>
        public static Image GetIcon(string name, IconState iconState = IconState.Idle)
        {
            string resource_name = ConvertResourceName(name, iconState);
            // Only UIResource1 is searched here; a missing name yields null.
            Bitmap image = GetBitmapResource(typeof(UIResource1), resource_name); //use the generated resx class
            if (image != null) { return image; }

            return null; //no image
        }

        /// <summary>
        /// Convert icon name with icon state to the compatible name to retrieve the resource item
        /// </summary>
        /// <param name="name"></param>
        /// <param name="iconState"></param>
        /// <returns></returns>
        protected static string ConvertResourceName(string name, IconState iconState)
        {
            // Idle and any other value keep the bare name. Hover maps to "-1", Active to "-2", and
            // Inverted to "-3".
            switch (iconState)
            {
                case IconState.Active: return name + "-2";
                case IconState.Hover: return name + "-1";
                case IconState.Inverted: return name + "-3";
                default: return name;
            }
        }

        //This function will obtain the ResourceManager of a resources class
        protected static ResourceManager GetResourceManager(Type resource)
        {
            if (resource == null) { return null; }
            if (resource.GetProperty("ResourceManager", typeof(ResourceManager)) == null) { return null; }
            // Reads the static ResourceManager property through reflection, so any generated
            // resources class works without a compile-time reference.
            ResourceManager resourceman = resource.InvokeMember("ResourceManager", BindingFlags.GetProperty, null, null, null) as ResourceManager;
            if (resourceman == null) { return null; }
            return resourceman;
        }

        protected static Bitmap GetBitmapResource(Type resource, string name)
        {
            ResourceManager resourceman = GetResourceManager(resource);
            if (resourceman == null) { return null; }

            //replace - to _
            name = name.Replace("-", "_");

            // Lookup uses the current UI culture, so localised resources win over neutral ones
            // when present.
            object res = resourceman.GetObject(name, CultureInfo.CurrentUICulture);
            if (res == null) { return null; }
            // A resource with this name that is not a bitmap, such as a string or an icon, is
            // treated as missing.
            if (!(res is Bitmap)) { return null; }
            return (Bitmap)res;
        }
    }
}
