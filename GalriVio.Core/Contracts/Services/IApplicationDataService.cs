using System.Threading.Tasks;
using GalriVio.Core.Models;

namespace GalriVio.Core.Contracts.Services;

/// <summary>
/// Contract for reading and changing apps on the remote service; write operations take and return
/// raw JSON strings.
/// </summary>
public interface IApplicationDataService
{
    /// <summary>
    /// Returns typed app objects, whereas the release and write methods return the service's raw
    /// string response.
    /// </summary>
    Task<IEnumerable<AppCallerel>> GetAllAppsAsync();

    // Vietnamese: "Lấy thông tin ứng dụng theo ID"
    Task<AppCallerel> GetAppByIdAsync(int appId);

    // Vietnamese: "Lấy tất cả các phát hành ứng dụng"
    Task<string> GetAppReleasesAsync();

    // Vietnamese: "Tạo ứng dụng mới từ nội dung JSON"
    Task<string> CreateAppAsync(string jsonContent);

    // Vietnamese: "Xóa ứng dụng theo ID"
    Task<string> DeleteAppAsync(int appId);

    // Vietnamese: "Cập nhật ứng dụng theo ID và nội dung JSON"
    Task<string> UpdateAppAsync(int appId, string jsonContent);
}
