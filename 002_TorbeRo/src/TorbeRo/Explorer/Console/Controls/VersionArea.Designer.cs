namespace TorbeRo.Explorer.Console.Controls
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using TextData;
  using Resources = TorbeRo.Explorer.Console.Properties.Resources;

  public partial class VersionArea : UserControl
  {
    private IContainer components;

    private SortableListView lv;

    private ImageList imgsList;

    private ColumnHeader columnHeader3;

    private ColumnHeader columnHeader4;

    private CustomToolStrip mnuFile;

    private ConditionalToolStripButton menuItemRefresh;

    private ContextMenuStrip mnuPopUp;

    private ConditionalToolStripButton menuItemCopy;

    private ConditionalToolStripButton menuItemMove;

    private ConditionalToolStripButton menuItemRename;

    private ConditionalToolStripButton menuItemDelete;

    private ConditionalToolStripButton menuItemProperties;

    private Label lvMessage;

    private Label lvhComputed;

    private Label lvhYellow;

    private ConditionalToolStripButton menuItemGenerateWebURL;

    private ImageList imledList;

    private ConditionalToolStripButton menuItemGenerateHttpHeaders;

    private ToolStripToggleButton menuItemAcl;

    private ContextMenuToggleItem toolStripMenuItemAclS3;

    private ColumnHeader name;

    private ToolStripButton mnuClose;

    private ConditionalToolStripButton menuItemRestore;

    private ColumnHeader size;

    private bool copyAllowed;

    private ConsoleForm form;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionArea));
      this.imgsList = new System.Windows.Forms.ImageList(this.components);
      this.mnuPopUp = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.lvMessage = new System.Windows.Forms.Label();
      this.lvhYellow = new System.Windows.Forms.Label();
      this.lvhComputed = new System.Windows.Forms.Label();
      this.imledList = new System.Windows.Forms.ImageList(this.components);
      this.lv = new SortableListView();
      this.name = new System.Windows.Forms.ColumnHeader();
      this.size = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.mnuFile = new CustomToolStrip();
      this.menuItemRefresh = new ConditionalToolStripButton();
      this.menuItemCopy = new ConditionalToolStripButton();
      this.menuItemRestore = new ConditionalToolStripButton();
      this.menuItemMove = new ConditionalToolStripButton();
      this.menuItemRename = new ConditionalToolStripButton();
      this.menuItemDelete = new ConditionalToolStripButton();
      this.menuItemProperties = new ConditionalToolStripButton();
      this.menuItemAcl = new ToolStripToggleButton();
      this.toolStripMenuItemAclS3 = new ContextMenuToggleItem();
      this.menuItemGenerateWebURL = new ConditionalToolStripButton();
      this.menuItemGenerateHttpHeaders = new ConditionalToolStripButton();
      this.mnuClose = new System.Windows.Forms.ToolStripButton();
      this.mnuFile.SuspendLayout();
      this.SuspendLayout();
      // 
      // imgsList
      // 
      this.imgsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgsList.ImageStream")));
      this.imgsList.TransparentColor = System.Drawing.Color.Transparent;
      this.imgsList.Images.SetKeyName(0, "folder_close.ico");
      this.imgsList.Images.SetKeyName(1, "folder_close_error16.png");
      this.imgsList.Images.SetKeyName(2, "folder_open.ico");
      this.imgsList.Images.SetKeyName(3, "folder_open_error16.png");
      this.imgsList.Images.SetKeyName(4, "folder_symlink.png");
      this.imgsList.Images.SetKeyName(5, "folder_symlink_error16.png");
      this.imgsList.Images.SetKeyName(6, "network.png");
      this.imgsList.Images.SetKeyName(7, "network_error16.png");
      this.imgsList.Images.SetKeyName(8, "drive2.png");
      this.imgsList.Images.SetKeyName(9, "drive1.ico");
      this.imgsList.Images.SetKeyName(10, "drive3.png");
      this.imgsList.Images.SetKeyName(11, "harddisk_symlink_16.png");
      this.imgsList.Images.SetKeyName(12, "harddisk_error_16.png");
      this.imgsList.Images.SetKeyName(13, "cdrom_drive_128.png");
      this.imgsList.Images.SetKeyName(14, "cdrom_drive_symlink_16.png");
      this.imgsList.Images.SetKeyName(15, "cdrom_drive_error_16.png");
      this.imgsList.Images.SetKeyName(16, "floppy3_22.png");
      this.imgsList.Images.SetKeyName(17, "floppy_symlink_16.png");
      this.imgsList.Images.SetKeyName(18, "floppy_error_16.png");
      this.imgsList.Images.SetKeyName(19, "unknowndrive_16.png");
      this.imgsList.Images.SetKeyName(20, "unknowndrive_symlink_16.png");
      this.imgsList.Images.SetKeyName(21, "unknowndrive_16_error.png");
      // 
      // mnuPopUp
      // 
      this.mnuPopUp.Name = StringTable.CachedString46();
      resources.ApplyResources(this.mnuPopUp, StringTable.CachedString46());
      // 
      // lvMessage
      // 
      resources.ApplyResources(this.lvMessage, "lvMessage");
      this.lvMessage.BackColor = System.Drawing.Color.FromArgb(188, 188, 188);
      this.lvMessage.Name = "lvMessage";
      // 
      // lvhYellow
      // 
      resources.ApplyResources(this.lvhYellow, "lvhYellow");
      this.lvhYellow.BackColor = System.Drawing.Color.FromArgb(188, 188, 188);
      this.lvhYellow.Name = "lvhYellow";
      // 
      // lvhComputed
      // 
      resources.ApplyResources(this.lvhComputed, "lvhComputed");
      this.lvhComputed.BackColor = System.Drawing.Color.FromArgb(188, 188, 188);
      this.lvhComputed.Name = "lvhComputed";
      // 
      // imledList
      // 
      this.imledList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imledList.ImageStream")));
      this.imledList.TransparentColor = System.Drawing.Color.Transparent;
      this.imledList.Images.SetKeyName(0, "Adecorate_add_remove.ico");
      this.imledList.Images.SetKeyName(1, "correct.png");
      this.imledList.Images.SetKeyName(2, "Adecorate_add_remove_y.ico");
      this.imledList.Images.SetKeyName(3, "correct_y.png");
      this.imledList.Images.SetKeyName(4, "modify.ico");
      this.imledList.Images.SetKeyName(5, "correct_modified.ico");
      this.imledList.Images.SetKeyName(6, "modify_y.ico");
      // 
      // lv
      // 
      this.lv.AllowColumnReorder = true;
      this.lv.AllowDrop = true;
      this.lv.BackColor = System.Drawing.SystemColors.Window;
      this.lv.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.size,
            this.columnHeader3,
            this.columnHeader4});
      resources.ApplyResources(this.lv, "lv");
      this.lv.FullRowSelect = true;
      this.lv.HideSelection = false;
      this.lv.Name = "lv";
      this.lv.OwnerDraw = true;
      this.lv.SmallImageList = this.imgsList;
      this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
      this.lv.DragOver += new System.Windows.Forms.DragEventHandler(this.lv_DragOver);
      this.lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDoubleClick);
      this.lv.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lv_CacheVirtualItems);
      this.lv.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lv_RetrieveVirtualItem);
      this.lv.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.lv_VirtualItemsSelectionRangeChanged);
      this.lv.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
      this.lv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VersionArea_KeyDown);
      this.lv.UseCompatibleStateImageBehavior = false;
      this.lv.View = System.Windows.Forms.View.Details;
      this.lv.VirtualMode = true;
      // 
      // name
      // 
      resources.ApplyResources(this.name, "name");
      // 
      // size
      // 
      resources.ApplyResources(this.size, "size");
      // 
      // columnHeader3
      // 
      resources.ApplyResources(this.columnHeader3, "columnHeader3");
      // 
      // columnHeader4
      // 
      resources.ApplyResources(this.columnHeader4, "columnHeader4");
      // 
      // mnuFile
      // 
      this.mnuFile.BorderColor = System.Drawing.Color.FromArgb(192, 192, 192);
      this.mnuFile.GradientEndColor = System.Drawing.Color.FromArgb(228, 229, 229);
      this.mnuFile.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.mnuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemRefresh,
            this.menuItemCopy,
            this.menuItemRestore,
            this.menuItemMove,
            this.menuItemRename,
            this.menuItemDelete,
            this.menuItemProperties,
            this.menuItemAcl,
            this.menuItemGenerateWebURL,
            this.menuItemGenerateHttpHeaders,
            this.mnuClose});
      resources.ApplyResources(this.mnuFile, "mnuFile");
      this.mnuFile.Name = "mnuFile";
      this.mnuFile.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.mnuFile.GradientStartColor = System.Drawing.Color.FromArgb(208, 208, 207);
      // 
      // menuItemRefresh
      // 
      this.menuItemRefresh.BackColor = System.Drawing.Color.Transparent;
      this.menuItemRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.menuItemRefresh.Image = ((System.Drawing.Image)(Resources.refresh4));
      resources.ApplyResources(this.menuItemRefresh, "menuItemRefresh");
      this.menuItemRefresh.Name = "menuItemRefresh";
      this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
      // 
      // menuItemCopy
      // 
      this.menuItemCopy.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.menuItemCopy, "menuItemCopy");
      this.menuItemCopy.Image = ((System.Drawing.Image)(Resources.copy1));
      this.menuItemCopy.Name = "menuItemCopy";
      this.menuItemCopy.Click += new System.EventHandler(this.OperationOnCopy);
      // 
      // menuItemRestore
      // 
      this.menuItemRestore.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.menuItemRestore, StringTable.SD());
      this.menuItemRestore.Image = ((System.Drawing.Image)(Resources.copy));
      this.menuItemRestore.Name = StringTable.SD();
      this.menuItemRestore.Click += new System.EventHandler(this.menuItemRestore_Click);
      // 
      // menuItemMove
      // 
      this.menuItemMove.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.menuItemMove, "menuItemMove");
      this.menuItemMove.Image = ((System.Drawing.Image)(Resources.move1));
      this.menuItemMove.Name = "menuItemMove";
      this.menuItemMove.Click += new System.EventHandler(this.OperationOnMove);
      // 
      // menuItemRename
      // 
      this.menuItemRename.BackColor = System.Drawing.Color.Transparent;
      this.menuItemRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.menuItemRename.Image = ((System.Drawing.Image)(Resources.rename));
      resources.ApplyResources(this.menuItemRename, StringTable.SE());
      this.menuItemRename.Name = StringTable.SE();
      // 
      // menuItemDelete
      // 
      this.menuItemDelete.BackColor = System.Drawing.Color.Transparent;
      this.menuItemDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.menuItemDelete, StringTable.eD());
      this.menuItemDelete.Image = ((System.Drawing.Image)(Resources.delete));
      this.menuItemDelete.Name = StringTable.eD();
      this.menuItemDelete.Click += new System.EventHandler(this.OperationOnDelete);
      // 
      // menuItemProperties
      // 
      this.menuItemProperties.BackColor = System.Drawing.Color.Transparent;
      this.menuItemProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.menuItemProperties.Image = ((System.Drawing.Image)(Resources.properties));
      resources.ApplyResources(this.menuItemProperties, StringTable.GV());
      this.menuItemProperties.Name = StringTable.GV();
      this.menuItemProperties.Click += new System.EventHandler(this.menuItemProperties_Click);
      // 
      // menuItemAcl
      // 
      this.menuItemAcl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.menuItemAcl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAclS3});
      resources.ApplyResources(this.menuItemAcl, StringTable.Se());
      this.menuItemAcl.Name = StringTable.Se();
      // 
      // toolStripMenuItemAclS3
      // 
      this.toolStripMenuItemAclS3.Name = "toolStripMenuItemAclS3";
      resources.ApplyResources(this.toolStripMenuItemAclS3, "toolStripMenuItemAclS3");
      this.toolStripMenuItemAclS3.Click += new System.EventHandler(this.ToolStripMenuItemAclS3Click);
      // 
      // menuItemGenerateWebURL
      // 
      this.menuItemGenerateWebURL.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.menuItemGenerateWebURL, StringTable.Sf());
      this.menuItemGenerateWebURL.Image = ((System.Drawing.Image)(Resources.copy));
      this.menuItemGenerateWebURL.Name = StringTable.Sf();
      this.menuItemGenerateWebURL.Click += new System.EventHandler(this.exportURLToolStripMenuItem1_Click);
      // 
      // menuItemGenerateHttpHeaders
      // 
      this.menuItemGenerateHttpHeaders.BackColor = System.Drawing.Color.Transparent;
      this.menuItemGenerateHttpHeaders.Image = ((System.Drawing.Image)(Resources.http));
      resources.ApplyResources(this.menuItemGenerateHttpHeaders, "menuItemGenerateHttpHeaders");
      this.menuItemGenerateHttpHeaders.Name = "menuItemGenerateHttpHeaders";
      this.menuItemGenerateHttpHeaders.Click += new System.EventHandler(this.GenerateHttpHeaders);
      // 
      // mnuClose
      // 
      this.mnuClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.mnuClose.Image = ((System.Drawing.Image)(Resources.close));
      resources.ApplyResources(this.mnuClose, "mnuClose");
      this.mnuClose.Name = "mnuClose";
      this.mnuClose.Click += new System.EventHandler(this.CloseVersions);
      // 
      // VersionArea
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lvhComputed);
      this.Controls.Add(this.lvhYellow);
      this.Controls.Add(this.lvMessage);
      this.Controls.Add(this.lv);
      this.Controls.Add(this.mnuFile);
      this.DoubleBuffered = true;
      this.MinimumSize = new System.Drawing.Size(25, 25);
      this.Name = "VersionArea";
      this.mnuFile.ResumeLayout(false);
      this.mnuFile.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
