/// <summary>
/// Image indexes of the panes' image list.
/// </summary>
public static class IconHelper
{
    /// <summary>
    /// Files take the image after the two blob images.
    /// </summary>
    private const int FileImage = 2;

    public static int FileImageIndex(string name)
    {
        return FileImage;
    }
}
