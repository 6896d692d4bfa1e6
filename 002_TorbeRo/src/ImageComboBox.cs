/*
 * A combo box that paints each entry itself, an image from its image list followed by the item
 * text. A dictionary keyed by the item object holds each entry's image index. The add, insert,
 * replace, remove and clear methods update it together with Items, and OnDrawItem reads it while
 * painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public class ImageComboBox : ComboBox
{
    private ImageList images = new ImageList();
    private const int TextPadding = 1;
    private readonly Dictionary<object, int> itemImageIndexes = new Dictionary<object, int>();

    public ImageComboBox()
    {
        base.DrawMode = DrawMode.OwnerDrawFixed;
    }

    public void AddItem(object item, int imageIndex)
    {
        // Items whose ToString returns null are not added; re-adding an item adds it to Items
        // again and overwrites its image index.
        if (!ReferenceEquals(item.ToString(), null))
        {
            if (this.itemImageIndexes.ContainsKey(item))
            {
                this.itemImageIndexes[item] = imageIndex;
            }
            else
            {
                this.itemImageIndexes.Add(item, imageIndex);
            }
            base.Items.Add(item);
        }
    }

    public void RemoveItemAt(int index)
    {
        if ((index >= 0) && (index <= (base.Items.Count - 1)))
        {
            // The mapping is dropped before the item, since the item at that index is the key;
            // out-of-range indexes are ignored.
            this.itemImageIndexes.Remove(base.Items[index]);
            base.Items.RemoveAt(index);
        }
    }

    public void ReplaceItem(int index, object item, int imageIndex)
    {
        // Unlike RemoveItemAt there is no range check, so an invalid index throws from
        // Items[index] before anything changes.
        this.itemImageIndexes.Remove(base.Items[index]);
        if (this.itemImageIndexes.ContainsKey(item))
        {
            this.itemImageIndexes[item] = imageIndex;
        }
        else
        {
            this.itemImageIndexes.Add(item, imageIndex);
        }
        base.Items[index] = item;
    }

    public void InsertItem(int index, object item, int imageIndex)
    {
        if (this.itemImageIndexes.ContainsKey(item))
        {
            this.itemImageIndexes[item] = imageIndex;
        }
        else
        {
            this.itemImageIndexes.Add(item, imageIndex);
        }
        base.Items.Insert(index, item);
    }

    public void Clear()
    {
        this.itemImageIndexes.Clear();
        base.Items.Clear();
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        e.DrawFocusRectangle();
        SolidBrush foreBrush = null;
        SolidBrush backBrush = null;
        if (base.Enabled)
        {
            foreBrush = new SolidBrush(e.ForeColor);
            backBrush = new SolidBrush(e.BackColor);
        }
        else
        {
            foreBrush = new SolidBrush(SystemColors.InactiveCaption);
            backBrush = new SolidBrush(SystemColors.Control);
        }
        try
        {
            // Index is -1 when the box draws with no item, so the control's Text is painted in the
            // item's place.
            if (e.Index < 0)
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
                // Text starts one pixel past the image width whether or not an image is drawn,
                // e.g. Left + 17 with 16-pixel images.
                e.Graphics.DrawString(base.Text, e.Font, foreBrush, (float) (e.Bounds.Left + this.images.ImageSize.Width + TextPadding), (float) (e.Bounds.Top + 1));
            }
            else
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
                if (this.itemImageIndexes.ContainsKey(base.Items[e.Index]))
                {
                    int index = this.itemImageIndexes[base.Items[e.Index]];
                    // An index outside the image list, such as -1 from a failed key lookup, skips
                    // the image but still draws the text.
                    if ((this.Images.Images.Count > index) && (index > -1))
                    {
                        this.Images.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, index);
                    }
                    e.Graphics.DrawString(base.Items[e.Index].ToString(), e.Font, foreBrush, (float) (e.Bounds.Left + this.images.ImageSize.Width + TextPadding), (float) (e.Bounds.Top + 1));
                }
                else
                {
                    e.Graphics.DrawString(base.Items[e.Index].ToString(), e.Font, foreBrush, (float) (e.Bounds.Left + this.images.ImageSize.Width + TextPadding), (float) (e.Bounds.Top + 1));
                }
            }
            // The base call raises the DrawItem event after the custom painting, so any handler
            // draws on top.
            base.OnDrawItem(e);
        }
        finally
        {
            // The brushes are created per draw and released here even when drawing throws.
            if (backBrush != null)
            {
                backBrush.Dispose();
            }
            if (foreBrush != null)
            {
                foreBrush.Dispose();
            }
        }
    }

    public ImageList Images
    {
        get
        {
            return this.images;
        }
        set
        {
            this.images = value;
        }
    }
}
