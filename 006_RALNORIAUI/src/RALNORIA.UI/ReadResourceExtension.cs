/*
 * Returns the bytes of the first embedded resource whose name ends with the given text, or null
 * when none does. A suffix such as "logo.png" matches a fully namespaced resource name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace RALNORIA.UI
{
    public static class ReadResourceExtension
    {
        public static byte[] ReadBinaryResource(this Assembly assembly, string resourceName)
        {
            var all = assembly.GetManifestResourceNames();
            resourceName = all.Where(a => a.EndsWith(resourceName)).FirstOrDefault();

            byte[] data = null;
            if (!string.IsNullOrEmpty(resourceName))
            {
                using (var reader = assembly.GetManifestResourceStream(resourceName))
                {
                    data = reader.ReadAllBinaryBytes();
                }
            }

            return data;
        }
    }
}
