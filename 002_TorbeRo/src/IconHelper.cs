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

    /// <summary>
    /// The list rows of items are drawn from, given blank images up to the file image where it
    /// holds fewer.
    /// </summary>
    public static System.Windows.Forms.ImageList PadToFileImage(System.Windows.Forms.ImageList images)
    {
        while (images.Images.Count <= FileImage)
            images.Images.Add(new System.Drawing.Bitmap(images.ImageSize.Width, images.ImageSize.Height));
        return images;
    }
}
