/*
 * Holds a pack URI prefix, computed once at type initialisation, pointing at the Resources folder
 * of the executing assembly.
 */
using System.Reflection;

namespace WPF.Controls
{
    public static class ResourcesPath
    {
        //  Pack Uri Scheme
        //  pack://application:,,,/AssemblyName;component/Resources/
        public static string Path = string.Format("pack://application:,,,/{0};component/Resources/", Assembly.GetExecutingAssembly().GetName().Name);
    }
}
