// Stand-in for YooAsset.YooAssets (YooAsset is not available here): each package is a folder under RootPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace YooAsset
{
    public static class YooAssets
    {
        private static readonly Dictionary<string, ResourcePackage> _packages = new Dictionary<string, ResourcePackage>();
        private static string _rootPath;

        /// <summary>
        /// Stand-in only: the folder that holds the package folders. Unless set, the first folder named Assets
        /// that holds ConfigPackage, walking up from the program's folder, then from the current directory.
        /// </summary>
        public static string RootPath
        {
            get
            {
                return _rootPath ?? (_rootPath = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory())
                    ?? throw new DirectoryNotFoundException("No Assets/ConfigPackage above the program or the current directory"));
            }
            set { _rootPath = value; }
        }

        public static ResourcePackage GetPackage(string packageName)
        {
            if (!_packages.TryGetValue(packageName, out var package))
            {
                package = new ResourcePackage(packageName);
                _packages.Add(packageName, package);
            }
            return package;
        }

        private static string FindRoot(string start)
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "ConfigPackage")))
                {
                    return Path.Combine(dir.FullName, "Assets");
                }
            }
            return null;
        }
    }
}
