/*
 * A list view item that also stores an action name, an event handler and a click rectangle. These
 * are plain fields. The second constructor fills only the name and handler, so ClickArea stays an
 * empty Rectangle until it is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public class LinkListItem : System.Windows.Forms.ListViewItem
{
	private string actionName;
    private System.EventHandler action;
    private Rectangle clickArea;

    public string ActionName
    {
        get { return actionName; }
        set { actionName = value; }
    }

    public System.EventHandler Action
    {
        get { return action; }
        set { action = value; }
    }

    public Rectangle ClickArea
    {
        get { return clickArea; }
        set { clickArea = value; }
    }

	public LinkListItem()
	{
	}

	#region Constructors
	/// <summary>
	/// Only items and imageIndex go to the base item, and text becomes ActionName rather than the
	/// item's own Text.
	/// </summary>
	public LinkListItem(String[] items, Int32 imageIndex, String text, EventHandler callback)
	: base(items, imageIndex)
	{
        ActionName = text;
        Action = callback;
	}

	#endregion
}
