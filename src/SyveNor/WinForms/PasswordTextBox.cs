using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Masked password box. Its text box sits at the bottom of the control, below the caption
    /// that the host places over its top. Password and Text both give the typed password.
    /// </summary>
    public class PasswordTextBox : UserControl
    {
        private TextBox textBoxPassword = new TextBox();

        public PasswordTextBox()
        {
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxPassword.Dock = DockStyle.Bottom;
            this.Controls.Add(textBoxPassword);
        }

        public string Password
        {
            get { return textBoxPassword.Text; }
            set { textBoxPassword.Text = value; }
        }

        public override string Text
        {
            get { return textBoxPassword.Text; }
            set { textBoxPassword.Text = value; }
        }
    }
}
