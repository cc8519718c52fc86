namespace Gizmox.VSMigraionIntegration.Windows
{
  partial class ErrorDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
      this.mobjLabelMessageLable = new System.Windows.Forms.Label();
      this.mobjCloseButton = new System.Windows.Forms.Button();
      this.mobjErrorMessageData = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // mobjLabelMessageLable
      // 
      this.mobjLabelMessageLable.Location = new System.Drawing.Point(12, 9);
      this.mobjLabelMessageLable.Name = "mobjLabelMessageLable";
      this.mobjLabelMessageLable.Size = new System.Drawing.Size(474, 34);
      this.mobjLabelMessageLable.TabIndex = 0;
      this.mobjLabelMessageLable.Text = "[Error Message]";
      this.mobjLabelMessageLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // mobjCloseButton
      // 
      this.mobjCloseButton.Location = new System.Drawing.Point(218, 381);
      this.mobjCloseButton.Name = "mobjCloseButton";
      this.mobjCloseButton.Size = new System.Drawing.Size(75, 23);
      this.mobjCloseButton.TabIndex = 1;
      this.mobjCloseButton.Text = "Close";
      this.mobjCloseButton.UseVisualStyleBackColor = true;
      this.mobjCloseButton.Click += new System.EventHandler(this.mobjCloseButton_Click);
      // 
      // mobjErrorMessageData
      // 
      this.mobjErrorMessageData.BackColor = System.Drawing.Color.White;
      this.mobjErrorMessageData.Location = new System.Drawing.Point(13, 46);
      this.mobjErrorMessageData.Multiline = true;
      this.mobjErrorMessageData.Name = "mobjErrorMessageData";
      this.mobjErrorMessageData.ReadOnly = true;
      this.mobjErrorMessageData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.mobjErrorMessageData.Size = new System.Drawing.Size(473, 329);
      this.mobjErrorMessageData.TabIndex = 2;
      // 
      // ErrorDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(498, 416);
      this.Controls.Add(this.mobjErrorMessageData);
      this.Controls.Add(this.mobjCloseButton);
      this.Controls.Add(this.mobjLabelMessageLable);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ErrorDialog";
      this.Text = "Error...";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label mobjLabelMessageLable;
    private System.Windows.Forms.Button mobjCloseButton;
    private System.Windows.Forms.TextBox mobjErrorMessageData;

  }
}
