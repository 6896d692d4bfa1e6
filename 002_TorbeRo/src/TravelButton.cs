/*
 * Draws and drives a compact navigation control: a back button, a forward button and a drop-down
 * arrow on one 74 by 29 pixel surface painted over a vertical gradient. Mouse move, down, leave
 * and click handlers hit-test fixed rectangles in the order back, forward, arrow, and write
 * per-part Hover, Pressed or None states that OnPaint reads when choosing images. Locked,
 * BackEnabled, ForwardEnabled and the attached ContextMenuStrip decide which parts respond. Clicks
 * on an active part raise ItemClicked with that part, and the arrow opens the menu directly below
 * the control.
 */
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.Controls.Buttons;
using TorbeRo.Explorer.Console.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

[global::System.ComponentModel.DefaultEvent("ItemClicked")]
public class TravelButton : global::System.Windows.Forms.Control
{
	private global::ItemChangedHandler itemClicked;

	private global::System.EventHandler menuChanged;

	private global::System.Windows.Forms.PaintEventHandler backgroundPainting;

	/// <summary>
	/// Whole control area. Its size matches the Size set in InitializeComponent, and its Height
	/// (29) is the Y offset used to open the menu just below the control.
	/// </summary>
	private readonly global::System.Drawing.Rectangle fullBounds = new global::System.Drawing.Rectangle(0, 0, 74, 29);

	/// <summary>
	/// Arrow hit area spans x 57 to 73 and y 4 to 23. Points in the gaps at x 27 to 29 and x 55 to
	/// 56 fall to the background.
	/// </summary>
	private readonly global::System.Drawing.Rectangle dropDownArrowBounds = new global::System.Drawing.Rectangle(57, 4, 17, 20);

	/// <summary>
	/// Back button hit and draw area, x 2 to 26 and y 2 to 26. DrawItem copies the top-left 25 by
	/// 25 pixels of the image here.
	/// </summary>
	private readonly global::System.Drawing.Rectangle backButtonBounds = new global::System.Drawing.Rectangle(2, 2, 25, 25);

	/// <summary>
	/// Forward button hit and draw area, x 30 to 54, 28 pixels right of the back button.
	/// </summary>
	private readonly global::System.Drawing.Rectangle forwardButtonBounds = new global::System.Drawing.Rectangle(30, 2, 25, 25);

	private global::System.Drawing.Image forwardImage;

	private global::System.Drawing.Image backImage;

	private global::System.Drawing.Color gradientStartColor = global::System.Drawing.Color.FromArgb(192, 192, 192);

	private global::System.Drawing.Color gradientEndColor = global::System.Drawing.Color.FromArgb(202, 202, 202);

	/// <summary>
	/// The three state fields start as None, the enum's zero value. Mouse handlers write them and
	/// OnPaint reads them when a part is active.
	/// </summary>
	private global::TravelButton.TravelButtonState dropDownState;

	private global::TravelButton.TravelButtonState backState;

	private global::TravelButton.TravelButtonState forwardState;

	/// <summary>
	/// Alternates on each arrow press while a menu is attached: true lets the press open the menu,
	/// false makes the press only show Hover. Other presses and mouse leave reset it to true.
	/// </summary>
	private bool menuCanOpen = true;

	private bool backEnabled = true;

	private bool forwardEnabled = true;

	/// <summary>
	/// While true, the forward button is not drawn, hit-tested or reported, and the drop-down
	/// cannot open.
	/// </summary>
	private bool locked;

	private string backToolTip;

	private string forwardToolTip;

	private global::System.Windows.Forms.ContextMenuStrip dropDownMenu;

	private global::System.ComponentModel.IContainer components;

	private global::System.Windows.Forms.ToolTip toolTip;

	/// <summary>
	/// Lock-free subscribe: reads the field, builds the combined delegate and swaps it in only if
	/// the field is still the value read. If another thread changed it in between, the loop retries
	/// with the newer value. A null current plus the handler yields just the handler.
	/// </summary>
	public void AddItemClicked(global::ItemChangedHandler handler)
	{
		global::ItemChangedHandler itemChangedHandler = this.itemClicked;
		global::ItemChangedHandler current;
		global::ItemChangedHandler value2;
		do
		{
			current = itemChangedHandler;
			value2 = (global::ItemChangedHandler)Delegate.Combine(current, handler);
			itemChangedHandler = global::System.Threading.Interlocked.CompareExchange<global::ItemChangedHandler>(ref this.itemClicked, value2, current);
		}
		while (itemChangedHandler != current);
	}

	/// <summary>
	/// Same compare-exchange retry as the add method, using Delegate.Remove. A handler that is not
	/// subscribed leaves the list unchanged, and removing the last one leaves the field null.
	/// </summary>
	public void RemoveItemClicked(global::ItemChangedHandler handler)
	{
		global::ItemChangedHandler itemChangedHandler = this.itemClicked;
		global::ItemChangedHandler current;
		global::ItemChangedHandler value2;
		do
		{
			current = itemChangedHandler;
			value2 = (global::ItemChangedHandler)Delegate.Remove(current, handler);
			itemChangedHandler = global::System.Threading.Interlocked.CompareExchange<global::ItemChangedHandler>(ref this.itemClicked, value2, current);
		}
		while (itemChangedHandler != current);
	}

	/// <summary>
	/// Compare-exchange subscribe for the event raised by the DropDownMenu setter.
	/// </summary>
	public void AddMenuChanged(global::System.EventHandler handler)
	{
		global::System.EventHandler eventHandler = this.menuChanged;
		global::System.EventHandler current;
		global::System.EventHandler value2;
		do
		{
			current = eventHandler;
			value2 = (global::System.EventHandler)Delegate.Combine(current, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref this.menuChanged, value2, current);
		}
		while (eventHandler != current);
	}

	public void RemoveMenuChanged(global::System.EventHandler handler)
	{
		global::System.EventHandler eventHandler = this.menuChanged;
		global::System.EventHandler current;
		global::System.EventHandler value2;
		do
		{
			current = eventHandler;
			value2 = (global::System.EventHandler)Delegate.Remove(current, handler);
			eventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref this.menuChanged, value2, current);
		}
		while (eventHandler != current);
	}

	/// <summary>
	/// Compare-exchange subscribe for the handler that, when present, replaces base background
	/// painting in OnPaintBackground.
	/// </summary>
	public void AddBackgroundPainting(global::System.Windows.Forms.PaintEventHandler handler)
	{
		global::System.Windows.Forms.PaintEventHandler paintEventHandler = this.backgroundPainting;
		global::System.Windows.Forms.PaintEventHandler current;
		global::System.Windows.Forms.PaintEventHandler value2;
		do
		{
			current = paintEventHandler;
			value2 = (global::System.Windows.Forms.PaintEventHandler)Delegate.Combine(current, handler);
			paintEventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.Windows.Forms.PaintEventHandler>(ref this.backgroundPainting, value2, current);
		}
		while (paintEventHandler != current);
	}

	public void RemoveBackgroundPainting(global::System.Windows.Forms.PaintEventHandler handler)
	{
		global::System.Windows.Forms.PaintEventHandler paintEventHandler = this.backgroundPainting;
		global::System.Windows.Forms.PaintEventHandler current;
		global::System.Windows.Forms.PaintEventHandler value2;
		do
		{
			current = paintEventHandler;
			value2 = (global::System.Windows.Forms.PaintEventHandler)Delegate.Remove(current, handler);
			paintEventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.Windows.Forms.PaintEventHandler>(ref this.backgroundPainting, value2, current);
		}
		while (paintEventHandler != current);
	}

	[global::System.ComponentModel.DefaultValue(false)]
	[global::System.ComponentModel.Browsable(true)]
	[global::System.ComponentModel.Category("Behavior")]
	public bool Locked
	{
		get
		{
			return this.locked;
		}
		// Locking clears forwardEnabled itself, so unlocking later does not bring the forward
		// button back. ForwardEnabled has to be set to true again after Locked becomes false.
		set
		{
			this.locked = value;
			if (this.locked)
			{
				this.forwardEnabled = false;
			}
			this.Invalidate();
		}
	}

	[global::System.ComponentModel.Category("Behavior")]
	[global::System.ComponentModel.DefaultValue(true)]
	[global::System.ComponentModel.Browsable(true)]
	public bool BackEnabled
	{
		get
		{
			return this.backEnabled;
		}
		set
		{
			this.backEnabled = value;
			this.Invalidate();
		}
	}

	[global::System.ComponentModel.Browsable(true)]
	[global::System.ComponentModel.Category("Behavior")]
	[global::System.ComponentModel.DefaultValue(true)]
	public bool ForwardEnabled
	{
		get
		{
			// Reads false whenever locked, whatever the stored flag holds.
			return !this.locked && this.forwardEnabled;
		}
		set
		{
			// While locked any assignment stores false. For example, setting true while locked and
			// then unlocking still leaves forward disabled.
			this.forwardEnabled = (this.locked ? false : value);
			this.Invalidate();
		}
	}

	private bool CanShowDropDown()
	{
		// The arrow counts only if the control is unlocked, at least one of back or forward is
		// enabled, and a menu with at least one item is attached. An attached but empty menu keeps
		// the arrow drawn disabled and inert.
		return !this.locked && (this.BackEnabled || this.ForwardEnabled) && this.dropDownMenu != null && this.dropDownMenu.Items.Count != 0;
	}

	[global::System.ComponentModel.Browsable(true)]
	public string BackToolTip
	{
		get
		{
			return this.backToolTip;
		}
		set
		{
			this.backToolTip = value;
		}
	}

	[global::System.ComponentModel.Browsable(true)]
	public string ForwardToolTip
	{
		get
		{
			return this.forwardToolTip;
		}
		set
		{
			this.forwardToolTip = value;
		}
	}

	[global::System.ComponentModel.DefaultValue(null)]
	[global::System.ComponentModel.Browsable(true)]
	[global::System.ComponentModel.Category("Behavior")]
	public global::System.Windows.Forms.ContextMenuStrip DropDownMenu
	{
		get
		{
			return this.dropDownMenu;
		}
		set
		{
			// Detaches from the old menu before replacing it, so a replaced menu no longer resets
			// this control's arrow state. The hook is skipped whenever
			// BrowserLauncher.IsDesignMode() returns true.
			if (!BrowserLauncher.IsDesignMode() && this.dropDownMenu != null)
			{
				this.dropDownMenu.VisibleChanged -= new global::System.EventHandler(this.OnDropDownMenuVisibleChanged);
			}
			this.dropDownMenu = value;
			if (!BrowserLauncher.IsDesignMode() && this.dropDownMenu != null)
			{
				this.dropDownMenu.VisibleChanged += new global::System.EventHandler(this.OnDropDownMenuVisibleChanged);
			}
			// Raised on every assignment, including null and the same menu again.
			if (this.menuChanged != null)
			{
				this.menuChanged(this, global::System.EventArgs.Empty);
			}
		}
	}

	protected override void OnEnabledChanged(global::System.EventArgs e)
	{
		base.OnEnabledChanged(e);
		// Repaint, because Enabled decides in OnPaint whether every part uses the disabled images.
		this.Invalidate();
	}

	protected override void OnPaintBackground(global::System.Windows.Forms.PaintEventArgs e)
	{
		// A subscribed handler fully replaces the base background fill rather than adding to it.
		if (this.backgroundPainting != null)
		{
			this.backgroundPainting(this, e);
			return;
		}
		base.OnPaintBackground(e);
	}

	protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
	{
		// The gradient is painted first so the part images are drawn over it.
		this.PaintGradient(e);
		if (base.Enabled)
		{
			if (!this.Locked)
			{
				if (this.CanShowDropDown())
				{
					this.DrawItem(e.Graphics, TravelButtonItem.BackGround, this.dropDownState);
				}
				else
				{
					this.DrawItem(e.Graphics, TravelButtonItem.BackGround, global::TravelButton.TravelButtonState.Disabled);
				}
			}
			else
			{
				this.DrawItem(e.Graphics, TravelButtonItem.BackGround, global::TravelButton.TravelButtonState.Disabled);
			}
			if (this.BackEnabled)
			{
				this.DrawItem(e.Graphics, TravelButtonItem.BackButton, this.backState);
			}
			else
			{
				this.DrawItem(e.Graphics, TravelButtonItem.BackButton, global::TravelButton.TravelButtonState.Disabled);
			}
			// When locked, no forward image is drawn at all, in either the enabled or disabled
			// branch, so only the gradient shows in that area.
			if (!this.Locked)
			{
				if (this.ForwardEnabled)
				{
					this.DrawItem(e.Graphics, TravelButtonItem.ForwardButton, this.forwardState);
				}
				else
				{
					this.DrawItem(e.Graphics, TravelButtonItem.ForwardButton, global::TravelButton.TravelButtonState.Disabled);
				}
			}
		}
		else
		{
			this.DrawItem(e.Graphics, TravelButtonItem.BackGround, global::TravelButton.TravelButtonState.Disabled);
			this.DrawItem(e.Graphics, TravelButtonItem.BackButton, global::TravelButton.TravelButtonState.Disabled);
			if (!this.Locked)
			{
				this.DrawItem(e.Graphics, TravelButtonItem.ForwardButton, global::TravelButton.TravelButtonState.Disabled);
			}
		}
		base.OnPaint(e);
	}

	public TravelButton()
	{
		// Double buffering keeps the frequent Invalidate calls from mouse moves from flickering.
		base.DoubleBuffered = true;
		this.InitializeComponent();
	}

	protected override void OnMouseLeave(global::System.EventArgs e)
	{
		base.OnMouseLeave(e);
		this.backState = global::TravelButton.TravelButtonState.None;
		this.forwardState = global::TravelButton.TravelButtonState.None;
		// While the menu is still open, the arrow keeps its Pressed look after the pointer leaves.
		// OnDropDownMenuVisibleChanged clears it once the menu closes.
		if (this.dropDownMenu != null && this.dropDownMenu.Visible)
		{
			this.dropDownState = global::TravelButton.TravelButtonState.Pressed;
		}
		else
		{
			this.dropDownState = global::TravelButton.TravelButtonState.None;
		}
		this.Invalidate();
		this.menuCanOpen = true;
	}

	protected override void OnMouseDown(global::System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseDown(e);
		// Only a single left press reacts. The second press of a double-click (Clicks == 2) is
		// ignored, so it neither reopens nor toggles the menu.
		if (base.Enabled && e.Button == global::System.Windows.Forms.MouseButtons.Left && e.Clicks == 1)
		{
			if (this.BackEnabled && this.backButtonBounds.Contains(e.X, e.Y))
			{
				this.backState = global::TravelButton.TravelButtonState.Pressed;
				this.forwardState = global::TravelButton.TravelButtonState.None;
				this.dropDownState = global::TravelButton.TravelButtonState.None;
				this.menuCanOpen = true;
			}
			else
			{
				if (!this.Locked && this.ForwardEnabled && this.forwardButtonBounds.Contains(e.X, e.Y))
				{
					this.backState = global::TravelButton.TravelButtonState.None;
					this.forwardState = global::TravelButton.TravelButtonState.Pressed;
					this.dropDownState = global::TravelButton.TravelButtonState.None;
					this.menuCanOpen = true;
				}
				else
				{
					if (!this.Locked && this.CanShowDropDown() && this.dropDownArrowBounds.Contains(e.X, e.Y))
					{
						this.backState = global::TravelButton.TravelButtonState.None;
						this.forwardState = global::TravelButton.TravelButtonState.None;
						if (this.dropDownMenu != null)
						{
							// Toggle example: the first arrow press opens the menu and sets the
							// flag false. The next press only shows Hover and sets it true, and
							// the third opens the menu again.
							if (this.menuCanOpen)
							{
								// The menu's top-left is placed at client point (0, 29), directly
								// under the control's bottom-left corner.
								this.dropDownMenu.Show(this, new global::System.Drawing.Point(this.fullBounds.X, this.fullBounds.Height), global::System.Windows.Forms.ToolStripDropDownDirection.Default);
								this.dropDownState = global::TravelButton.TravelButtonState.Pressed;
							}
							else
							{
								this.dropDownState = global::TravelButton.TravelButtonState.Hover;
							}
							this.menuCanOpen = !this.menuCanOpen;
						}
						else
						{
							// This branch only runs if the menu became null after CanShowDropDown
							// passed, since that check already requires a menu.
							this.dropDownState = global::TravelButton.TravelButtonState.Hover;
							this.menuCanOpen = true;
						}
					}
					else
					{
						this.backState = global::TravelButton.TravelButtonState.None;
						this.forwardState = global::TravelButton.TravelButtonState.None;
						this.dropDownState = global::TravelButton.TravelButtonState.None;
						this.menuCanOpen = true;
					}
				}
			}
			this.Invalidate();
		}
	}

	protected override void OnMouseMove(global::System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseMove(e);
		// Skipped while the control has mouse capture, which WinForms keeps during a held button.
		// This keeps a Pressed state from being overwritten by Hover while dragging.
		if (base.Enabled && !this.Capture)
		{
			if (this.BackEnabled && this.backButtonBounds.Contains(e.X, e.Y))
			{
				this.backState = global::TravelButton.TravelButtonState.Hover;
				this.forwardState = global::TravelButton.TravelButtonState.None;
				this.dropDownState = global::TravelButton.TravelButtonState.None;
				this.UpdateToolTip(TravelButtonItem.BackButton);
			}
			else
			{
				if (!this.Locked && this.ForwardEnabled && this.forwardButtonBounds.Contains(e.X, e.Y))
				{
					this.backState = global::TravelButton.TravelButtonState.None;
					this.forwardState = global::TravelButton.TravelButtonState.Hover;
					this.dropDownState = global::TravelButton.TravelButtonState.None;
					this.UpdateToolTip(TravelButtonItem.ForwardButton);
				}
				else
				{
					if (!this.Locked && this.CanShowDropDown() && this.dropDownArrowBounds.Contains(e.X, e.Y))
					{
						this.backState = global::TravelButton.TravelButtonState.None;
						this.forwardState = global::TravelButton.TravelButtonState.None;
						this.dropDownState = global::TravelButton.TravelButtonState.Hover;
						this.UpdateToolTip(TravelButtonItem.DropDownArrow);
					}
					else
					{
						this.backState = global::TravelButton.TravelButtonState.None;
						this.forwardState = global::TravelButton.TravelButtonState.None;
						this.dropDownState = global::TravelButton.TravelButtonState.None;
						this.UpdateToolTip(TravelButtonItem.BackGround);
					}
				}
			}
			this.Invalidate();
		}
	}

	protected override void OnMouseDoubleClick(global::System.Windows.Forms.MouseEventArgs e)
	{
		// Double-clicks over the arrow area are swallowed so they raise no DoubleClick event. The
		// area is tested even when the arrow is inactive.
		if (this.dropDownArrowBounds.Contains(e.X, e.Y))
		{
			return;
		}
		base.OnMouseDoubleClick(e);
	}

	protected override void OnClick(global::System.EventArgs e)
	{
		if (base.Enabled)
		{
			// Click carries no coordinates, so the current cursor position is converted to client
			// coordinates for the same hit test as the mouse handlers.
			global::System.Drawing.Point point = base.PointToClient(Control.MousePosition);
			global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem travelButtonItem = global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackGround;
			if (this.BackEnabled && this.backButtonBounds.Contains(point.X, point.Y))
			{
				travelButtonItem = global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton;
				// After release the clicked button shows Hover again, not Pressed. The other
				// states keep whatever the mouse-down handler set.
				this.backState = global::TravelButton.TravelButtonState.Hover;
			}
			else
			{
				if (!this.Locked && this.ForwardEnabled && this.forwardButtonBounds.Contains(point.X, point.Y))
				{
					travelButtonItem = global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton;
					this.forwardState = global::TravelButton.TravelButtonState.Hover;
				}
				else
				{
					if (!this.Locked && this.CanShowDropDown() && this.dropDownArrowBounds.Contains(point.X, point.Y))
					{
						travelButtonItem = global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.DropDownArrow;
					}
				}
			}
			this.Invalidate();
			// BackGround marks a click on no active part, so no ItemClicked is raised.
			// base.OnClick still runs in every case, even when the control is disabled.
			if (travelButtonItem != global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackGround && this.itemClicked != null)
			{
				this.itemClicked(this, new global::ChangeEventArgs(travelButtonItem));
			}
		}
		base.OnClick(e);
	}

	/// <summary>
	/// Only the back and forward items are handled. Other item values are ignored, and forward is
	/// still subject to Locked.
	/// </summary>
	public void SetButtonEnabled(global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem item, bool enabled)
	{
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton)
		{
			this.BackEnabled = enabled;
			return;
		}
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton)
		{
			this.ForwardEnabled = enabled;
		}
	}

	/// <summary>
	/// Stored text is applied only the next time UpdateToolTip runs from a mouse move over that
	/// button. Other item values are ignored.
	/// </summary>
	public void SetButtonToolTip(global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem item, string text)
	{
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton)
		{
			this.BackToolTip = text;
			return;
		}
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton)
		{
			this.ForwardToolTip = text;
		}
	}

	public global::System.Drawing.Color GetGradientStartColor()
	{
		return this.gradientStartColor;
	}

	/// <summary>
	/// No Invalidate here or in SetGradientEndColor, so new colors appear at the next repaint.
	/// </summary>
	public void SetGradientStartColor(global::System.Drawing.Color color)
	{
		this.gradientStartColor = color;
	}

	public global::System.Drawing.Color GetGradientEndColor()
	{
		return this.gradientEndColor;
	}

	public void SetGradientEndColor(global::System.Drawing.Color color)
	{
		this.gradientEndColor = color;
	}

	private void PaintGradient(global::System.Windows.Forms.PaintEventArgs e)
	{
		// The brush always spans the whole control, top (start color) to bottom (end color), but
		// only the clip area is filled. A partial repaint therefore matches the rest of the
		// gradient. An empty clip skips the fill.
		if (!e.ClipRectangle.Equals(global::System.Drawing.Rectangle.Empty))
		{
			using (global::System.Drawing.Drawing2D.LinearGradientBrush brush = new global::System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(global::System.Drawing.Point.Empty, this.Size), this.gradientStartColor, this.gradientEndColor, global::System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, e.ClipRectangle);
			}
		}
	}

	private void UpdateToolTip(global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem item)
	{
		// Comparing with the current text avoids calling SetToolTip again on every mouse move
		// while the pointer stays on the same button.
		string currentToolTip = this.toolTip.GetToolTip(this);
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton)
		{
			if (currentToolTip != this.backToolTip)
			{
				this.toolTip.SetToolTip(this, this.backToolTip);
				return;
			}
		}
		else
		{
			if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton)
			{
				if (currentToolTip != this.forwardToolTip)
				{
					this.toolTip.SetToolTip(this, this.forwardToolTip);
					return;
				}
			}
			else
			{
				// For the arrow and the background, any shown tooltip is hidden. The last button's
				// text stays assigned to the control.
				this.toolTip.Hide(this);
			}
		}
	}

	private void OnDropDownMenuVisibleChanged(object sender, global::System.EventArgs e)
	{
		global::System.Windows.Forms.ContextMenuStrip contextMenuStrip = sender as global::System.Windows.Forms.ContextMenuStrip;
		if (contextMenuStrip != null)
		{
			// Resets the arrow only on close. On open it just repaints, leaving whatever state the
			// mouse-down handler set.
			if (!contextMenuStrip.Visible)
			{
				this.dropDownState = global::TravelButton.TravelButtonState.None;
			}
			this.Invalidate();
		}
	}

	private void DrawItem(global::System.Drawing.Graphics graphics, global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem item, global::TravelButton.TravelButtonState state)
	{
		global::System.Drawing.Rectangle rectangle;
		switch (item)
		{
		case global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton:
			// The source rectangle is the image's top-left region, the same size as the target
			// bounds. With GraphicsUnit.Pixel this gives an unscaled 25 by 25 copy.
			rectangle = new global::System.Drawing.Rectangle(new global::System.Drawing.Point(0, 0), this.backButtonBounds.Size);
			break;
		case global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton:
			rectangle = new global::System.Drawing.Rectangle(new global::System.Drawing.Point(0, 0), this.forwardButtonBounds.Size);
			break;
		default:
			rectangle = this.fullBounds;
			break;
		}
		if (this.backImage != null)
		{
			this.backImage.Dispose();
		}
		if (this.forwardImage != null)
		{
			this.forwardImage.Dispose();
		}
		// Pressed, Hover and None all pick the normal images, so they look the same on screen.
		// Only Disabled picks the alternate pair.
		switch (state)
		{
		case global::TravelButton.TravelButtonState.Pressed:
			this.backImage = TorbeRo.Explorer.Console.Properties.Resources.BACK;
			this.forwardImage = TorbeRo.Explorer.Console.Properties.Resources.FORWARD;
			break;
		case global::TravelButton.TravelButtonState.Hover:
			this.backImage = TorbeRo.Explorer.Console.Properties.Resources.BACK;
			this.forwardImage = TorbeRo.Explorer.Console.Properties.Resources.FORWARD;
			break;
		case global::TravelButton.TravelButtonState.Disabled:
			this.backImage = TorbeRo.Explorer.Console.Properties.Resources.BACK_DIZ;
			this.forwardImage = TorbeRo.Explorer.Console.Properties.Resources.FORWARD_DIZ;
			break;
		default:
			this.backImage = TorbeRo.Explorer.Console.Properties.Resources.BACK;
			this.forwardImage = TorbeRo.Explorer.Console.Properties.Resources.FORWARD;
			break;
		}
		// Only the back and forward items lead to a DrawImage call, and each uses its own image at
		// its fixed bounds.
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.BackButton)
		{
			graphics.DrawImage(this.backImage, this.backButtonBounds, rectangle, global::System.Drawing.GraphicsUnit.Pixel);
			return;
		}
		if (item == global::TorbeRo.Explorer.Console.Controls.Buttons.TravelButtonItem.ForwardButton)
		{
			graphics.DrawImage(this.forwardImage, this.forwardButtonBounds, rectangle, global::System.Drawing.GraphicsUnit.Pixel);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// The cached images are disposed whether or not disposing is true. The components
		// container, which owns the tooltip, is disposed only on explicit disposal.
		if (this.forwardImage != null)
		{
			this.forwardImage.Dispose();
		}
		if (this.backImage != null)
		{
			this.backImage.Dispose();
		}
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the tooltip inside the components container so Dispose releases it. Sets the 74 by
	/// 29 size the fixed rectangles assume, and turns off TabStop so keyboard Tab skips the
	/// control.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		this.toolTip = new global::System.Windows.Forms.ToolTip(this.components);
		base.SuspendLayout();
		base.Size = new global::System.Drawing.Size(74, 29);
		base.TabStop = false;
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Visual state of a single part. Disabled is forced by OnPaint rather than stored by the mouse
	/// handlers.
	/// </summary>
	private enum TravelButtonState
	{
		None = 0,
		Hover = 1,
		Pressed = 2,
		Disabled = 3
	}
}
