using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.UIFramework
{
    public class LinkEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Welcome page: a heading and one link per task. The first link raises SendProductLinkEvent,
    /// the second SendHelpLinkEvent. A link shows its Link text, or its LinkText when that is empty,
    /// with the LinkText below it as a description; links with neither are not shown.
    /// </summary>
    public class WelCome : UserControl
    {
        #region Variables
        public delegate void SendEventHandler(object sender, LinkEventArgs e);
        public event SendEventHandler SendProductLinkEvent;
        public event SendEventHandler SendHelpLinkEvent;

        public string FirstLink { get; set; }
        public string FirstLinkText { get; set; }
        public string SecondLink { get; set; }
        public string SecondLinkText { get; set; }
        public string FifthLink { get; set; }
        public string FifthLinkText { get; set; }
        #endregion

        #region Constructor
        public WelCome()
        {
            BackColor = Color.White;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The designer sets the link properties after construction, so the page is laid out on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Controls.Add(new Label { Text = "Welcome", Font = new Font(Font.FontFamily, 18, FontStyle.Bold), Location = new Point(30, 25), AutoSize = true });
            int l_iTop = 80;
            l_iTop = AddLink(FirstLink, FirstLinkText, l_iTop, () => SendProductLinkEvent);
            l_iTop = AddLink(SecondLink, SecondLinkText, l_iTop, () => SendHelpLinkEvent);
            AddLink(FifthLink, FifthLinkText, l_iTop, () => null);
            base.OnLoad(e);
        }

        private int AddLink(string p_strLink, string p_strText, int p_iTop, Func<SendEventHandler> p_objEvent)
        {
            if (string.IsNullOrEmpty(p_strLink) && string.IsNullOrEmpty(p_strText))
                return p_iTop;
            LinkLabel l_lnkLink = new LinkLabel { Text = string.IsNullOrEmpty(p_strLink) ? p_strText : p_strLink, Font = new Font(Font.FontFamily, 11), Location = new Point(40, p_iTop), AutoSize = true };
            l_lnkLink.LinkClicked += delegate
            {
                SendEventHandler l_objHandler = p_objEvent();
                if (l_objHandler != null)
                    l_objHandler(this, new LinkEventArgs());
            };
            Controls.Add(l_lnkLink);
            if (!string.IsNullOrEmpty(p_strLink) && !string.IsNullOrEmpty(p_strText))
                Controls.Add(new Label { Text = p_strText, Location = new Point(40, p_iTop + 24), AutoSize = true, ForeColor = Color.DimGray });
            return p_iTop + 60;
        }
        #endregion
    }
}
