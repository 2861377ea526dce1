/*
 * A tool-tip style drop-down that hosts one Info-colored label and resizes itself to fit whatever
 * text is assigned through Text.
 */
using System.Windows.Forms;
namespace SyveNor
{
	// Popup could be shown in place of tool tips
    public class PopupWindow : ToolStripDropDown
    {
        Control _content;
        ToolStripControlHost _host;
        Label m_label = new Label();
        public PopupWindow()
        {
            this.AutoSize = false;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            m_label.BackColor = System.Drawing.SystemColors.Info;
            this.BackColor = System.Drawing.SystemColors.Info;
            m_label.AutoSize = false;

            _content = m_label;
            _host = new ToolStripControlHost(_content);

            // These limits come from the label's default size and are only placeholders until Text
            // is set.
            this.MinimumSize = _content.MinimumSize;
            this.MaximumSize = _content.Size;
            this.ClientSize = _content.Size;
            _content.Location = System.Drawing.Point.Empty;

            this.Items.Add(_host);
        }

        public override string Text
        {
            get
            {
                return _content.Text;
            }
            set
            {
                _content.Text = value;
                // The label measures its text against a proposed 500 by 24 size.
                var sz = _content.GetPreferredSize(new System.Drawing.Size(500, 24));
                // Each side gets 6 pixels of padding, so a 120 by 15 label gives a 126 by 21
                // popup.
                this.MaximumSize = new System.Drawing.Size(sz.Width + 6, sz.Height + 6);
                // AutoSize is off, so the popup keeps exactly this size.
                this.ClientSize = this.MaximumSize;
                _content.Size = sz;}
        }
    }
}
