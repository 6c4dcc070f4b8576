using System;
using System.IO;
using System.Windows;

namespace JalraRel
{
    public partial class App : Application
    {
        /// <summary>
        /// The folder named Temp beside the executable, created when it is missing, since MainVM
        /// lists its subfolders while the window is built.
        /// </summary>
        public static string TempFolder { get; } = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp")).FullName;
    }
}
