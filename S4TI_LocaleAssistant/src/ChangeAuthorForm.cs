/*
 * Shows the dialog's Author in one text box. OK, by click or Enter, writes the text back, while
 * Cancel or Escape leaves it unchanged.
 */
namespace S4TI_LocaleAssistant
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the author of a locale file (the header's "by" line) for a ChangeAuthorDialog.
	/// </summary>
	internal class ChangeAuthorForm : Form
	{
		readonly ChangeAuthorDialog dialog;
		Label lbAuthor;
		TextBox tbAuthor;
		Button btnOK;
		Button btnCancel;

		public ChangeAuthorForm(ChangeAuthorDialog dialog)
		{
			this.dialog = dialog;
			InitializeComponent();
			// Filled after InitializeComponent, which creates the text box.
			tbAuthor.Text = dialog.Author;
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			dialog.Author = tbAuthor.Text;
			DialogResult = DialogResult.OK;
		}

		void InitializeComponent()
		{
			lbAuthor = new Label();
			tbAuthor = new TextBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lbAuthor.AutoSize = true;
			lbAuthor.Location = new Point(12, 15);
			lbAuthor.Name = "lbAuthor";
			lbAuthor.Text = "Author:";

			tbAuthor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbAuthor.Location = new Point(12, 35);
			tbAuthor.Name = "tbAuthor";
			tbAuthor.Size = new Size(296, 20);
			tbAuthor.TabIndex = 0;

			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(152, 72);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.Click += btnOK_Click;

			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(233, 72);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(320, 107);
			Controls.AddRange(new Control[] { lbAuthor, tbAuthor, btnOK, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ChangeAuthorForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Change author";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
