/*
 * Reads and writes app records through a WordPress REST API at GlobalVariable.ApiBaseUrl, using
 * one HttpClient created in the constructor. The list methods request pages from 1 upward and stop
 * once IsLastPage reports that the count in the X-WP-TotalPages header is reached. The single-app,
 * create, update and delete calls each make one request. Every call runs EnsureSuccessStatusCode,
 * so a non-success status throws HttpRequestException before the body is read.
 */
namespace GalriVio.Core.Services;

using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GalriVio.Core.Contracts.Services;
using GalriVio.Core.Models;


public class ApplicationDataService : IApplicationDataService {

    private readonly HttpClient _httpClient;

    public ApplicationDataService() {
        // The base address is read once here, so changing ApiBaseUrl later does not affect an
        // instance that already exists.
        _httpClient = new HttpClient {
            BaseAddress = new System.Uri(GlobalVariable.ApiBaseUrl)
        };
    }
    public async Task<IEnumerable<AppCallerel>> GetAllAppsAsync() {
        var appVilapas = new List<AppCallerel>();
        // WordPress serves the list a page at a time, so every page is read in turn.
        for (var page = 1; ; page++) {
            // The path starts with a slash, so it resolves from the host root and drops any path
            // segment in ApiBaseUrl. The _fields parameter limits each record to id, name, slug
            // and the listed acf fields.
            var response = await _httpClient.GetAsync($"/wp-json/wp/v2/app?_fields=id,name,slug,acf.app_local_file_path,acf.app_content,acf.app_key,acf.app_icon,acf.app_cover,acf.latest_release_no,acf.latest_release_date,acf.latest_download_uri,acf.latest_release_id&acf_format=standard&page={page}");
            response.EnsureSuccessStatusCode();
            var content = await response.Content.ReadAsStringAsync();
            // JArray.Parse throws if a page body is not a JSON array.
            JArray jsonData = JArray.Parse(content);

            foreach (JToken item in jsonData) {
                appVilapas.Add(AppCallerel.FromJson(item));
            }
            // The check runs after the page's items are added, so with a single page, or with no
            // header at all, the items already read are still returned.
            if (IsLastPage(response, page)) {
                return appVilapas;
            }
        }
    }
    /// <summary>
    /// Fetches one app with the same field list as the list call, without paging.
    /// </summary>
    public async Task<AppCallerel> GetAppByIdAsync(int appId) {
        var response = await _httpClient.GetAsync($"/wp-json/wp/v2/app/{appId}?_fields=id,name,slug,acf.app_local_file_path,acf.app_content,acf.app_key,acf.app_icon,acf.app_cover,acf.latest_release_no,acf.latest_release_date,acf.latest_download_uri,acf.latest_release_id&acf_format=standard");
        response.EnsureSuccessStatusCode();
        var content = await response.Content.ReadAsStringAsync();
        JObject jsonData = JObject.Parse(content);
        return AppCallerel.FromJson(jsonData);
    }

    /// <summary>
    /// Returns the JSON text of every page joined into one array, with no _fields filter, so every
    /// release field is included.
    /// </summary>
    public async Task<string> GetAppReleasesAsync() {
        var releases = new JArray();
        for (var page = 1; ; page++) {
            var response = await _httpClient.GetAsync($"/wp-json/wp/v2/app-release?page={page}");
            response.EnsureSuccessStatusCode();
            // Merge with default settings concatenates the arrays, so the items of page 2 follow
            // those of page 1.
            releases.Merge(JArray.Parse(await response.Content.ReadAsStringAsync()));
            if (IsLastPage(response, page)) {
                return releases.ToString(Newtonsoft.Json.Formatting.None);
            }
        }
    }

    // X-WP-TotalPages counts the pages of a WordPress list; without it the one page read is all.
    private static bool IsLastPage(HttpResponseMessage response, int page) {
        // With a header of "3", page 1 or 2 returns false and page 3 returns true. If the header
        // value is not an integer, int.Parse throws.
        return !response.Headers.TryGetValues("X-WP-TotalPages", out var totalPages) || page >= int.Parse(totalPages.First());
    }

    /// <summary>
    /// Returns the server's response body as raw text, without parsing it.
    /// </summary>
    public async Task<string> CreateAppAsync(string jsonContent) {
        var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
        var response = await _httpClient.PostAsync("/wp-json/wp/v2/app", content);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<string> UpdateAppAsync(int appId, string jsonContent) {
        var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
        var response = await _httpClient.PutAsync($"/wp-json/wp/v2/app/{appId}", content);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<string> DeleteAppAsync(int appId) {
        var response = await _httpClient.DeleteAsync($"/wp-json/wp/v2/app/{appId}");
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }


}
