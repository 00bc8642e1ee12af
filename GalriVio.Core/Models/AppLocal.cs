/*
 * A locally stored app record that LiteDB can persist, with Id as the document key. It raises
 * PropertyChanged whenever one of its four properties is set to a different value. Each setter
 * compares before it assigns, so setting an equal value raises no event.
 */
using System.ComponentModel;
using LiteDB;

namespace GalriVio.Core.Models;

public class AppLocal : INotifyPropertyChanged
{
    /// <summary>
    /// A new instance starts with this icon without raising PropertyChanged, because the field is
    /// set directly rather than through the setter.
    /// </summary>
    private string _appIcon = "https://picsum.photos/200/300"; // Default icon

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the name only when it is omitted; the setters below pass nameof
    /// explicitly, which gives the same result.
    /// </summary>
    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    [BsonId]
    public string Id
    {
        get => _id;
        set
        {
            // String inequality compares text, so a different string instance with the same
            // characters counts as unchanged and raises no event.
            if (_id != value)
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
    }
    private string _id;

    [BsonField]
    public string AppName
    {
        get => _appName;
        set
        {
            if (_appName != value)
            {
                _appName = value;
                OnPropertyChanged(nameof(AppName));
            }
        }
    }
    private string _appName;

    [BsonField]
    public string AppPath
    {
        get => _appPath;
        set
        {
            if (_appPath != value)
            {
                _appPath = value;
                OnPropertyChanged(nameof(AppPath));
            }
        }
    }
    private string _appPath;

    [BsonField]
    public string AppIcon
    {
        get => _appIcon;
        set
        {
            if (_appIcon != value)
            {
                _appIcon = value;
                OnPropertyChanged(nameof(AppIcon));
            }
        }
    }
}
