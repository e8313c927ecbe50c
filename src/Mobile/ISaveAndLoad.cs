/*
 * The shared app's text file storage. Each platform supplies its own implementation through its module.
 */
using System.Threading.Tasks;

namespace Hello12306.Generic
{
    public interface ISaveAndLoad
    {
        Task SaveTextAsync(string filename, string text);

        Task<string> LoadTextAsync(string filename);

        Task<bool> ExistsAsync(string filename);

        Task AppendTextAsync(string filename, string text);

        Task DeleteAsync(string filename);
    }
}
