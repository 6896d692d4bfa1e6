/*
 * Fetches one promotional HTML line from a web service asynchronously and displays it in an
 * embedded browser, with the left and right buttons paging to neighbouring positions.
 * RequestPromoLine or a button click starts a request. The matching completion handler records the
 * returned position and calls ShowLine. The browser's DocumentCompleted then fits the control's
 * height to the content and makes it visible. When the browser has no document, ShowLine shows the
 * tag-stripped text in a label instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.WebService;
using TextData;

namespace TorbeRo.Explorer.Console.Controls
{
    public class PromoControl : UserControl
    {
        /// <summary>
        /// Holds the position from the last successful response; the arrow buttons step it by one
        /// before requesting, so a failed request leaves the stepped value in place.
        /// </summary>
        private int m_promoIndex;
        /// <summary>
        /// Set while AdjustSize changes the browser height, so the SizeChanged that causes does not
        /// re-enter AdjustSize.
        /// </summary>
        private bool m_isResizing;

        private Promo m_service;

        private IContainer components;
        private Button closeButton;
        private ClickInterceptBrowser browser;
        private Label separatorLabel;
        private Button leftButton;
        private Button rightButton;

        /// <summary>
        /// Creates the service on first use and attaches the completion handlers only then, so
        /// repeated requests never add duplicate subscriptions.
        /// </summary>
        private Promo ServiceObj_LazyLoader
        {
            get
            {
                if (m_service == null)
                {
                    m_service = new Promo();
                    m_service.GetPromoLineTextCompleted +=
                        ServiceObj_GetPromoLineTextCompleted;
                    m_service.GetPromoLineTextByPositionCompleted +=
                        ServiceObj_GetPromoLineTextByPositionCompleted;
                }
                return m_service;
            }
        }

        /// <summary>
        /// The line as text where the browser can show no page.
        /// </summary>
        private readonly Label textLabel = new Label { Dock = DockStyle.Fill, Visible = false };

        public PromoControl()
        {
            InitializeComponent();
            // Added after InitializeComponent and brought to the front so the label covers the
            // browser when shown; it starts hidden.
            Controls.Add(textLabel);
            textLabel.BringToFront();
        }

        /// <summary>
        /// Shows the line in the browser. Where the runtime has no browser engine (Mono without one
        /// leaves the browser without a document and never completes a load), the line's text is
        /// shown in a label.
        /// </summary>
        private void ShowLine(string html)
        {
            browser.DocumentText = html;
            if (browser.Document != null)
                return;
            // Tags are removed by pattern only, so "<b>New</b> release" becomes "New release"
            // while entities stay undecoded.
            textLabel.Text = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]+>", string.Empty).Trim();
            textLabel.Visible = true;
            // Visible is set here because DocumentCompleted, which normally shows the control,
            // does not follow in this case.
            Visible = true;
        }

        public void RequestPromoLine()
        {
            ErrorLogger.WriteDebug((object)StringTable.CachedString349());
            ServiceObj_LazyLoader.GetPromoLineTextAsync();
        }

        private void LoadWithIndex(int index)
        {
            ErrorLogger.WriteLine(StringTable.CachedString350(), index);
            ServiceObj_LazyLoader.GetPromoLineTextByPositionAsync(index);
        }

        /// <summary>
        /// Sizes the control, browser and all three buttons to the body's scroll height. For
        /// example, content 34 pixels tall makes each of them 34 high. It skips the resize when
        /// there is no document, no body, or the height already matches.
        /// </summary>
        private void AdjustSize()
        {
            if (browser.Document == null)
                return;
            if (browser.Document.Body == null)
                return;

            var clientRectangle = browser.Document.Body.ScrollRectangle;
            if (Height == clientRectangle.Height)
                return;

            m_isResizing = true;
            Height = browser.Height = closeButton.Height = leftButton.Height = rightButton.Height =
                clientRectangle.Height;
            Refresh();
            m_isResizing = false;
        }

        private void ServiceObj_GetPromoLineTextCompleted(object sender,
            GetPromoLineTextCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                ErrorLogger.TraceError((object)StringTable.CachedString351());
                return;
            }
            if (e.Error != null)
            {
                ErrorLogger.WriteError((object)StringTable.CachedString352(), e.Error);
                return;
            }

            // The position is stored before the empty-result check, so an empty line still moves
            // the paging position.
            m_promoIndex = e.pos;
            ErrorLogger.WriteLine(StringTable.CachedString353(), m_promoIndex);

            var htmlDescription = e.Result;
            if (string.IsNullOrEmpty(htmlDescription))
            {
                ErrorLogger.TraceError((object)StringTable.CachedString354());
                return;
            }

            ShowLine(htmlDescription);
        }

        private void ServiceObj_GetPromoLineTextByPositionCompleted(object sender,
            GetPromoLineTextByPositionCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                ErrorLogger.TraceError((object)StringTable.CachedString351());
                return;
            }
            if (e.Error != null)
            {
                ErrorLogger.WriteError((object)StringTable.CachedString352(), e.Error);
                return;
            }

            // Same handling as the unpositioned request, keeping the position the service reports.
            m_promoIndex = e.pos;
            ErrorLogger.WriteLine(StringTable.CachedString353(), m_promoIndex);
            var htmlDescription = e.Result;
            if (string.IsNullOrEmpty(htmlDescription))
            {
                ErrorLogger.TraceError((object)StringTable.CachedString354());
                return;
            }

            ShowLine(htmlDescription);
        }

        private void browser_DocumentCompleted(object sender,
            WebBrowserDocumentCompletedEventArgs e)
        {
            AdjustSize();
            // Showing the control only after the document has loaded lets AdjustSize set the final
            // height before it appears.
            Visible = true;
        }

        private void browser_SizeChanged(object sender, EventArgs e)
        {
            if (m_isResizing)
                return;
            AdjustSize();
        }

        private void leftButton_Click(object sender, EventArgs e)
        {
            LoadWithIndex(--m_promoIndex);
        }

        private void rightButton_Click(object sender, EventArgs e)
        {
            LoadWithIndex(++m_promoIndex);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Only hides the control; a later completed load shows it again.
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser has its context menu, shortcuts and scroll bars disabled and script errors
        /// suppressed, and a 20x20 minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PromoControl));
            closeButton = new Button();
            separatorLabel = new Label();
            leftButton = new Button();
            rightButton = new Button();
            browser = new ClickInterceptBrowser();
            SuspendLayout();
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, StringTable.CachedString355());
            closeButton.BackgroundImage = Resources.close;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.Name = StringTable.CachedString355();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // separatorLabel
            // 
            separatorLabel.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(separatorLabel, StringTable.CachedString356());
            separatorLabel.Name = StringTable.CachedString356();
            // 
            // leftButton
            // 
            resources.ApplyResources(leftButton, StringTable.CachedString357());
            leftButton.BackgroundImage = Resources.promoLeft;
            leftButton.FlatAppearance.BorderSize = 0;
            leftButton.Name = StringTable.CachedString357();
            leftButton.UseVisualStyleBackColor = true;
            leftButton.Click += leftButton_Click;
            // 
            // rightButton
            // 
            resources.ApplyResources(rightButton, StringTable.CachedString358());
            rightButton.BackgroundImage = Resources.promoRight;
            rightButton.FlatAppearance.BorderSize = 0;
            rightButton.Name = StringTable.CachedString358();
            rightButton.UseVisualStyleBackColor = true;
            rightButton.Click += rightButton_Click;
            // 
            // browser
            // 
            resources.ApplyResources(browser, StringTable.CachedString359());
            browser.IsWebBrowserContextMenuEnabled = false;
            browser.MinimumSize = new Size(20, 20);
            browser.Name = StringTable.CachedString359();
            browser.ScriptErrorsSuppressed = true;
            browser.ScrollBarsEnabled = false;
            browser.WebBrowserShortcutsEnabled = false;
            browser.DocumentCompleted += browser_DocumentCompleted;
            browser.SizeChanged += browser_SizeChanged;
            // 
            // PromoControl
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(browser);
            Controls.Add(leftButton);
            Controls.Add(rightButton);
            Controls.Add(closeButton);
            Controls.Add(separatorLabel);
            Name = StringTable.CachedString360();
            ResumeLayout(false);
        }
    }
}
