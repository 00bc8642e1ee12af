/*
 * Holds one app entry, built from a JSON item by FromJson and stored with LiteDB, where members
 * marked BsonIgnore stay out of the stored document. Only ImageSource raises PropertyChanged, so
 * bound views see updates to the cover image and to no other property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LiteDB;
using Newtonsoft.Json.Linq;

namespace GalriVio.Core.Models
{
    public class AppCallerel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is passed, CallerMemberName supplies the calling member's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public int Id { get; set; }
        public string AvatarApp { get; set; }


        private string _imageSource;
        public string ImageSource
        {
            get => _imageSource;
            set
            {
                // Assigning the same value again raises no notification.
                if (_imageSource != value)
                {
                    _imageSource = value;
                    OnPropertyChanged(nameof(ImageSource));
                }
            }
        }

        public string Title { get; set; }
        public string Slug { get; set; }
        public string AppKey { get; set; }    
        public string LastDownloadUrl { get; set; }
        public string LastReleaseNo { get; set; }

        public string LastReleaseNoLocal { get; set; }
        public string LastReleaseDate { get; set; }
        public int LastReleaseId { get; set; }
        public string Description { get; set; }


        /// <summary>
        /// The default status text stays until other code replaces it.
        /// </summary>
        public string Status { get; set; } = "Tải Xuống"; // Trạng thái mặc định
        public string PathOpenApplication { get; set; }
        public string PathLocalApplication { get; set; }

        // Thêm thuộc tính để đánh dấu nếu ứng dụng đang tải xuống
        [BsonIgnore]
        public bool IsDownloadingApplication { get; set; } = false;
        /// <summary>
        /// GetApp returns a shallow copy: ObjectTemp and the PropertyChanged handlers are shared
        /// with the original.
        /// </summary>
        [BsonIgnore]
        public AppCallerel GetApp()
        {
            // Tạo một bản sao của đối tượng
            return this.MemberwiseClone() as AppCallerel;
        }
        [BsonIgnore]
        public object ObjectTemp { get; set; }
        /// <summary>
        /// Reads id, name and slug from the top level and the rest from the nested acf object; a
        /// null item throws ArgumentNullException.
        /// </summary>
        public static AppCallerel FromJson(dynamic item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item), "JSON item is null");

            // temp receives the parsed release id; text that does not parse as an int gives 0, so
            // "12" yields 12 and "v12" yields 0.
            int temp;
            // LastReleaseNoLocal and Status keep their defaults, and PathLocalApplication starts
            // empty.
            return new AppCallerel
            {
                Id = item.id,
                AvatarApp = item.acf.app_icon,
                ImageSource = item.acf.app_cover,
                Title = item.name,
                Slug = item.slug,
                AppKey = item.acf.app_key,
                LastDownloadUrl = item.acf.latest_download_uri,
                LastReleaseNo = item.acf.latest_release_no,
                LastReleaseDate = item.acf.latest_release_date,
                LastReleaseId = int.TryParse(item.acf.latest_release_id.ToString(), out temp) ? temp : 0,
                Description = item.acf.app_content,
                PathOpenApplication = item.acf.app_local_file_path,
                PathLocalApplication = "",

            };
        }
    }
}
