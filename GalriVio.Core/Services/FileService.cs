/*
 * Stores and loads objects as JSON files in a given folder using Newtonsoft.Json. Read returns
 * default(T) when the file does not exist. Save creates the folder if it is missing and replaces
 * any existing file. Delete does nothing when the name is null or the file is absent.
 */
using Newtonsoft.Json;
using System.Text;
using GalriVio.Core.Contracts.Services;

namespace GalriVio.Core.Services;

public class FileService : IFileService
{
    public T Read<T>(string folderPath, string fileName)
    {
        var path = Path.Combine(folderPath, fileName);
        if (File.Exists(path))
        {
            var json = File.ReadAllText(path);
            return JsonConvert.DeserializeObject<T>(json);
        }

        return default;
    }

    public void Save<T>(string folderPath, string fileName, T content)
    {
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        // The content is serialized with default settings, so Read must target a compatible type
        // to get the data back.
        var fileContent = JsonConvert.SerializeObject(content);
        File.WriteAllText(Path.Combine(folderPath, fileName), fileContent, Encoding.UTF8);
    }

    public void Delete(string folderPath, string fileName)
    {
        if (fileName != null && File.Exists(Path.Combine(folderPath, fileName)))
        {
            File.Delete(Path.Combine(folderPath, fileName));
        }
    }
}
