/*
 * Stores, reads, appends and deletes UTF-8 text files under a fixed subfolder of the user's
 * documents folder. Every public method first resolves its relative name through GetFullFile,
 * which creates the needed folders. Writes, reads, appends and deletes all take one static lock,
 * so these calls are serialized across every instance. The existence check does not take the lock.
 * Each method finishes its file work synchronously before it returns a task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Hello12306.Generic;

namespace Hello12306.Droid.Generic
{
    public class SaveAndLoad : ISaveAndLoad
    {
        const string dataFolder = "Hello12306";
        /// <summary>
        /// Static so that separate instances share one lock, including the new instance
        /// MainActivity creates for each crash.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// The name may contain subfolders: "logs/a.txt" maps to
        /// &lt;documents&gt;/Hello12306/logs/a.txt, and the logs folder is created if needed.
        /// Reads, checks and deletes also create these folders as a side effect.
        /// </summary>
        string GetFullFile(string filename)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string allAppFolder = Path.Combine(folder, dataFolder);
            if (!Directory.Exists(allAppFolder))
            {
                Directory.CreateDirectory(allAppFolder);
            }

            string fullFile = Path.Combine(allAppFolder, filename);
            string fileFolder = Path.GetDirectoryName(fullFile);
            if (!Directory.Exists(fileFolder))
            {
                Directory.CreateDirectory(fileFolder);
            }
            return fullFile;
        }

        public async Task SaveTextAsync(string filename, string text)
        {
            string fullFile = GetFullFile(filename);
            lock (_lockObject)
            {
                // WriteAllText replaces any existing content.
                File.WriteAllText(fullFile, text, System.Text.Encoding.UTF8);
            }
            // The write has already completed by this point. The awaited empty task only gives the
            // async method something to await.
            await Task.Run(() => { }).ConfigureAwait(false);
        }

        public async Task<string> LoadTextAsync(string filename)
        {
            // A missing file yields an empty string instead of an exception.
            var text = string.Empty;
            string fullFile = GetFullFile(filename);
            lock (_lockObject)
            {
                if (File.Exists(fullFile))
                {
                    text = File.ReadAllText(fullFile, System.Text.Encoding.UTF8);
                }
            }
            return await Task.FromResult(text).ConfigureAwait(false);
        }

        public async Task<bool> ExistsAsync(string filename)
        {
            string fullFile = GetFullFile(filename);
            return await Task.FromResult(File.Exists(fullFile)).ConfigureAwait(false);
        }

        public async Task AppendTextAsync(string filename, string text)
        {
            string fullFile = GetFullFile(filename);
            lock (_lockObject)
            {
                // AppendAllText creates the file if it does not exist, so the first crash entry
                // needs no separate create step.
                File.AppendAllText(fullFile, text, System.Text.Encoding.UTF8);
            }
            await Task.Run(() => { }).ConfigureAwait(false);
        }

        public async Task DeleteAsync(string filename)
        {
            string fullFile = GetFullFile(filename);
            lock (_lockObject)
            {
                if (File.Exists(fullFile))
                {
                    File.Delete(fullFile);
                }
            }
            await Task.Run(() => { }).ConfigureAwait(false);
        }
    }
}
