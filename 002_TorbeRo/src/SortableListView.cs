/*
 * A list view that sorts by the clicked column, flipping direction on each click, and owner-draws
 * LinkListItem rows as an icon, their text and an underlined blue action link. OnDrawItem stores
 * each link's rectangle in ClickArea. OnMouseMove reads it to show a hand cursor, and OnMouseClick
 * reads it to call the item's Action, so a link only responds after it has been drawn. Other items
 * and all headers use default drawing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class SortableListView : ListView
{
	/// <summary>
	/// Starting sign kept in each column's Tag and passed to ColumnSorter as Index.
	/// </summary>
	private const int defWidth = 1;

	private bool _firstTime=true;
	
	public SortableListView()
	{
		InitializeComponent();
		// Turn off flicker
		AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        SetStyle(ControlStyles.UserMouse | ControlStyles.CacheText | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
	}

	private void SortableListView_ColumnClick(object sender, ColumnClickEventArgs e)
	{
		// Initialize sort direction
		if (_firstTime)
		{
			// Runs on the first click only and replaces whatever Tag each existing column held.
			foreach (ColumnHeader ch in this.Columns)
				ch.Tag = defWidth;
			_firstTime=false;
		}
		// The sorter takes the clicked column's current sign before that sign is flipped below.
		IComparer ic=new ColumnSorter(e.Column);
		((ColumnSorter)ic).Index=(int)this.Columns[e.Column].Tag;

		this.ListViewItemSorter=ic;
		// Each column keeps its own sign. Clicking A, then B, then A gives A 1, B 1, then A -1.
		this.Columns[e.Column].Tag = (int)this.Columns[e.Column].Tag * -1;
	}

	// Only handle MouseMove event when the mouse is not captured
	protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
		// Skipped while the control is disabled or has mouse capture, for example during a drag.
		if (Enabled && !this.Capture)
		{
            ListViewHitTestInfo info = this.HitTest(e.Location);
            
            if (info.Item is LinkListItem)
			{
                LinkListItem item = (LinkListItem)info.Item;
				SetCursor((item.ClickArea.Contains(e.Location))? Cursors.Hand : Cursors.Default);
			}
			else {
				SetCursor(Cursors.Default);
			}
		}
	}

	private void SetCursor(Cursor cursor)
	{
		// Assigns only on change, so most mouse moves leave Cursor untouched.
		if (this.Cursor != cursor)
		{
			this.Cursor = cursor;
		}
	}

    protected override void OnMouseClick(MouseEventArgs e)
	{
        // base.OnMouseClick is not called, so MouseClick subscribers are not notified.
        ListViewHitTestInfo info = this.HitTest(e.Location);
        
        if (info.Item is LinkListItem)
        {
            LinkListItem item = (LinkListItem)info.Item;
            if (item.ClickArea.Contains(e.Location) && item.Action != null)
            {
                item.Action(this, EventArgs.Empty);
            }
        }
	}

	protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
	{          
		e.DrawDefault = true;
	}
	
	protected override void OnDrawItem(DrawListViewItemEventArgs e)
	{
        if (e.Item is LinkListItem)
        {
            LinkListItem subItem = (LinkListItem)e.Item;
            
            Rectangle rect = e.Bounds;
            
            // Create memory buffer for flicker control
            Bitmap buffer = new Bitmap(rect.Width, e.Bounds.Height);
            Graphics graphics = Graphics.FromImage(buffer);
            
            // Draw link column and link text    
            // Save text for calculation of underline length
            string strText = subItem.Text;
            
            // Draw text in Hyperlink style
            Font fntUnderline = new Font(this.Font, FontStyle.Underline);
            // Width is measured with the item font so the link can start just after the text.
            SizeF sizeText = graphics.MeasureString(strText, subItem.Font);
            int iTextLocationX = 4;
            int iTextLocationY = 0;
            
            // Erase the offscreen buffer with background color
            using (SolidBrush backBrush = new SolidBrush(subItem.BackColor))
                graphics.FillRectangle(backBrush, 0, 0, buffer.Width, buffer.Height);
            // Needs SmallImageList and a valid ImageIndex on every LinkListItem.
            graphics.DrawImage(this.SmallImageList.Images[e.Item.ImageIndex], iTextLocationX, iTextLocationY, SmallImageList.ImageSize.Width, SmallImageList.ImageSize.Height);
            iTextLocationX += SmallImageList.ImageSize.Width;
            iTextLocationY += 2;
            using (SolidBrush foreBrush = new SolidBrush(this.ForeColor))
                graphics.DrawString(strText, subItem.Font, foreBrush, iTextLocationX, iTextLocationY);
            // With 16-pixel icons the text sits at x=20, y=2. If it measures 50.7 wide, the link
            // starts at x=20+50+2=72.
            iTextLocationX += (int)sizeText.Width + 2;  
            graphics.DrawString(subItem.ActionName, fntUnderline, Brushes.Blue, iTextLocationX, iTextLocationY);
            // Measured again with the underline font, because the click rectangle covers only the
            // link.
            sizeText=graphics.MeasureString(subItem.ActionName, fntUnderline);
            e.Graphics.DrawImage(buffer, e.Bounds.Left, e.Bounds.Top);
            fntUnderline.Dispose();
            graphics.Dispose();
            buffer.Dispose();
            // Adds the bounds offset to turn buffer coordinates into control coordinates for the
            // hit tests.
            subItem.ClickArea = (new Rectangle(e.Bounds.Left + iTextLocationX, e.Bounds.Top + iTextLocationY, (int)sizeText.Width, (int)sizeText.Height));
        }
        else
        {
            e.DrawDefault = true;
        }
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// SortableListView
		// 
		this.OwnerDraw = true;
		this.ColumnClick += SortableListView_ColumnClick;
		this.ResumeLayout(false);
	}
	#endregion
}
