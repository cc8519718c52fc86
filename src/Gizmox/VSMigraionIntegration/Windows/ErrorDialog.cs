/*
 * Shows an exception in a fixed-size dialog: its Message goes in the top label and its full
 * ToString text, stack trace included, in the read-only box.
 */
using System;
using System.Windows.Forms;

namespace Gizmox.VSMigraionIntegration.Windows
{
  internal partial class ErrorDialog : Form
  {
    public ErrorDialog()
    {
      InitializeComponent();
    }

    public ErrorDialog(Exception objException)
    {
      InitializeComponent();
      this.mobjLabelMessageLable.Text = objException.Message;
      this.mobjErrorMessageData.Text = objException.ToString();
    }

    private void mobjCloseButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }
  }
}
