using Newtonsoft.Json;

namespace GalriVio.Core.Helpers;

// sử dụng Newtonsoft.Json thay vì System.Text.Json vì Newtonsoft.Json linh hoạt hơn trong việc xử lý các đối tượng phức tạp hơn trong C#
public static class Json
{
    /// <summary>
    /// Runs the parse on the thread pool so a large payload does not block the calling thread;
    /// returns default for JSON "null".
    /// </summary>
    public static async Task<T?> ToObjectAsync<T>(string value)
    {
        return await Task.Run(() => JsonConvert.DeserializeObject<T>(value));
    }

    public static async Task<string> StringifyAsync(object? value)
    {
        return await Task.Run(() => JsonConvert.SerializeObject(value));
    }
}
