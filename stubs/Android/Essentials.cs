/*
 * Stand-in for Xamarin.Essentials on the device: the app data folder lies beside the device's own
 * program, the browser prints the address it opens, and the file picker prints its title and takes
 * a path from the next input line (an empty line cancels).
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
        }
    }

    public static class FileSystem
    {
        public static string AppDataDirectory { get; } = Path.Combine(AppContext.BaseDirectory, "device-data");
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            Console.WriteLine("file picker: " + options?.PickerTitle + " (type a path, or an empty line to cancel)");
            string path = Console.In.ReadLine();
            return Task.FromResult(string.IsNullOrEmpty(path) ? null : new FileResult(path));
        }
    }
}
