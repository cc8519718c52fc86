/*
 * Shows a wizard step that, when activated, takes the wizard's current database report and renders
 * two sections of it (the breakdown and the saving indicators) into two scrolling panels. The
 * report drives the output by calling a renderer, and the nested renderer turns each call into a
 * Label added to the panel it was built with. Nothing is drawn if no current report is set. The
 * step allows closing but not going back.
 */
#region Using directives

using System.Windows.Forms;


using Gizmox.SoldeLia;
using Gizmox.SoldeLia.Migration.Common;
using System.Xml.XPath;
using Mono.Cecil;

using Gizmox.VSMigraionIntegration.Windows;

#endregion

namespace Gizmox.SoldeLia.Migration.Analyzer
{
    /// <summary>
    /// Summary description for ReportSummaryStep.
    /// </summary> 
    internal class ReportSummaryStep : WizardStep
    {
        #region Controls

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel mobjReportSavingIndicatorsPanel;
        private System.Windows.Forms.FlowLayoutPanel mobjReportSummaryPanel;
        private System.ComponentModel.IContainer components;
        #endregion

        #region C'Tor/D'Tor

        /// <summary>
        /// C'Tor
        /// </summary>
        public ReportSummaryStep()
        {
            // Builds the designer controls. The wizard form is not passed here, so this overload
            // relies on the base class's own default construction.
            InitializeComponent();

        }

        /// <summary>
        /// C'Tor
        /// </summary>
        /// <param name="objWizardForm"></param>
        public ReportSummaryStep(WizardForm objWizardForm)
            : base(objWizardForm)
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        #endregion

        #region Methods

        /// <summary>
        /// Step activation
        /// </summary>
        protected override void OnActivateStep()
        {
            // Runs the base activation first so that the base class's own step handling happens
            // before this step adds its content.
            base.OnActivateStep();

            Gizmox.SoldeLia.Migration.Common.DOMDatabaseReport objDomReport = this.CurrentReport;

            // With no current report, both panels stay empty.
            if (objDomReport != null)
            {
                // Each panel gets its own renderer instance, so the breakdown and the saving
                // indicators land in separate panels.
                objDomReport.RenderReportBraekdown(new UnorderedListPanelRenderer(this.mobjReportSummaryPanel));
                objDomReport.RenderReportSavingIndicators(new UnorderedListPanelRenderer(this.mobjReportSavingIndicatorsPanel)); 
            }
        }


        /// <summary>
        /// Renders the report summary graph
        /// </summary>
        /// <param name="objGraphImage"></param>
        private void AddReportSummaryGraph(System.Drawing.Bitmap objGraphImage)
        {
            // The picture box takes the bitmap's exact size, so the graph shows unscaled in the
            // summary panel after any labels already added.
            PictureBox objPictureBox = new PictureBox();

            objPictureBox.Size = objGraphImage.Size;
            objPictureBox.Image = objGraphImage;

            this.mobjReportSummaryPanel.Controls.Add(objPictureBox);

        }
        #endregion

        #region Properties
        public override bool CanDoPrevious
        {
            get
            {
                // The step returns false, so the wizard cannot step back from this summary.
                return false;
            }
        }

        public override bool CanDoClose
        {
            get { return true; }
        }

        #endregion

        #region Internal Classes

        /// <summary>
        /// Adapts the report's list-rendering calls to WinForms by appending a new Label to the
        /// target panel for every item or line.
        /// </summary>
        private class UnorderedListPanelRenderer : DOMDatabaseReport.UnorderedListRenderer
        {
            private Panel mobjReportPanel;
            public UnorderedListPanelRenderer(Panel objReportPanel)
            {
                this.mobjReportPanel = objReportPanel;
            }

            public override void WriteItem(string strItemText)
            {
                // Plain items use a left padding of 2 pixels, the same as plain lines.
                this.WriteItem(strItemText, 2);
            }

            public override void WriteItem(string strItemText, int intIndntationLeft)
            {
                Label objPanel = new Label();
                objPanel.Dock = DockStyle.Top;
                objPanel.AutoSize = true;
                // The indentation only sets the left padding; for example, a value of 10 gives
                // padding (10, 3, 2, 0).
                objPanel.Padding = new Padding(intIndntationLeft, 3, 2, 0);
                // A bullet is put before the item text, so "Tables" shows as "● Tables".
                objPanel.Text = string.Format("● {0}", strItemText);
                this.mobjReportPanel.Controls.Add(objPanel);
            }

            public override void WriteLine(string strLineText)
            {
                 Label objPanel = new Label();
                objPanel.Dock = DockStyle.Top;
                objPanel.AutoSize = true;
                // Lines have no bullet and use the fixed left padding of 2.
                objPanel.Padding = new Padding(2, 3, 2, 0);
                objPanel.Text = strLineText;
                this.mobjReportPanel.Controls.Add(objPanel);
            }

            public override void WriteItem(string strItemText, string strClass)
            {
                // The class argument is not used for styling, and the item is written with the
                // default left padding of 2.
                this.WriteItem(strItemText, 2);
            }

            /// <summary>
            /// Has nothing to do, because every write already adds its label to the panel.
            /// </summary>
            public override void Flush()
            {
               
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base release the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mobjReportSummaryPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mobjReportSavingIndicatorsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            //
            // mobjSubtitleLabel
            //
            this.mobjSubtitleLabel.Text = "This step provides the report summary and saving indicators report.";
            // 
            // mobjTitleLabel
            // 
            this.mobjTitleLabel.Text = "Report Summary Step";
            // 
            // mobjReportSummaryPanel
            // 
            this.mobjReportSummaryPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjReportSummaryPanel.AutoScroll = true;
            this.mobjReportSummaryPanel.BackColor = System.Drawing.Color.White;
            this.mobjReportSummaryPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mobjReportSummaryPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.mobjReportSummaryPanel.Location = new System.Drawing.Point(12, 96);
            this.mobjReportSummaryPanel.Name = "mobjReportSummaryPanel";
            this.mobjReportSummaryPanel.Size = new System.Drawing.Size(569, 161);
            this.mobjReportSummaryPanel.TabIndex = 1;
            this.mobjReportSummaryPanel.WrapContents = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.label1.Font = new System.Drawing.Font("Arial", 9F);
            this.label1.Location = new System.Drawing.Point(9, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Report Summary:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.label2.Font = new System.Drawing.Font("Arial", 9F);
            this.label2.Location = new System.Drawing.Point(9, 271);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Saving Indicators:";
            // 
            // mobjReportSavingIndicatorsPanel
            // 
            this.mobjReportSavingIndicatorsPanel.AutoScroll = true;
            this.mobjReportSavingIndicatorsPanel.BackColor = System.Drawing.Color.White;
            this.mobjReportSavingIndicatorsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mobjReportSavingIndicatorsPanel.Location = new System.Drawing.Point(12, 289);
            this.mobjReportSavingIndicatorsPanel.Name = "mobjReportSavingIndicatorsPanel";
            this.mobjReportSavingIndicatorsPanel.Size = new System.Drawing.Size(569, 103);
            this.mobjReportSavingIndicatorsPanel.TabIndex = 8;
            // 
            // ReportSummaryStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjReportSavingIndicatorsPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mobjReportSummaryPanel);
            this.Controls.Add(this.label1);
            this.Name = "ReportSummaryStep";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.mobjReportSummaryPanel, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.mobjReportSavingIndicatorsPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
