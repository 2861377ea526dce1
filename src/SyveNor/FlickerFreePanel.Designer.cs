namespace SyveNor
{
	partial class FlickerFreePanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FlickerFreePanel
			// 
			this.Name = "UserControl1";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
