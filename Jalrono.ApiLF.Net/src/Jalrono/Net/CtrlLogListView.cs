/*
 * Defines a user control that stacks a four-column details list above a progress bar and routes
 * progress-type status messages to progress-bar handlers. The constructor builds the controls and
 * records a start value from Module1.GetClockSeconds. OnStatusProgress filters on the PROGRESS flag before it
 * dispatches, and Dispose(bool) releases the component container before the base control.
 */
namespace Jalrono.Net
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Jalrono.Net;

    partial class CtrlLogListView : UserControl
    {
        private System.Windows.Forms.ListView rxListView;
        private System.Windows.Forms.ColumnHeader chType;
        private System.Windows.Forms.ColumnHeader chMessage;
        private System.Windows.Forms.ColumnHeader chSource;
        private System.Windows.Forms.ColumnHeader chTime;
        private System.Windows.Forms.ProgressBar progBarLog;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Set once in the constructor from Module1.GetClockSeconds, after the child controls exist.
        /// </summary>
        protected double m_dLastTime;

        public CtrlLogListView()
        {
            // If building the controls or reading the start value throws, the half-built control
            // is disposed and the exception rethrown, so no partial instance reaches the caller.
            try
            {
                InitializeComponent();
                m_dLastTime = global::Module1.GetClockSeconds();
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        private System.ComponentModel.Container components = null;

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        protected void OnStatusProgress(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue)
        {
            // Only values with the PROGRESS bit reach the switch, and only the four listed cases
            // act. For example, PROGRESS_STEP with iValue 5 calls OnProgressBarStep(5), while any
            // other PROGRESS value does nothing.
            if ((eMsg & EStatusMessage.PROGRESS) != 0)
            {
                switch (eMsg)
                {
                    case EStatusMessage.PROGRESS_INIT:
                        OnProgressBarInit(0, 0, iValue, 1);
                        break;
                    case EStatusMessage.PROGRESS_SETVALUE:
                        OnProgressBarSetValue(iValue);
                        break;
                    case EStatusMessage.PROGRESS_STEP:
                        OnProgressBarStep(iValue);
                        break;
                    case EStatusMessage.PROGRESS_FINISH:
                        OnProgressBarFinished();
                        break;
                }
            }
        }

        private void InitializeComponent()
        {
            this.rxListView = new System.Windows.Forms.ListView();
            this.chType = new System.Windows.Forms.ColumnHeader();
            this.chMessage = new System.Windows.Forms.ColumnHeader();
            this.chSource = new System.Windows.Forms.ColumnHeader();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.progBarLog = new System.Windows.Forms.ProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rxListView
            // 
            this.rxListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rxListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chType,
            this.chMessage,
            this.chSource,
            this.chTime});
            this.rxListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rxListView.FullRowSelect = true;
            this.rxListView.Location = new System.Drawing.Point(0, 0);
            this.rxListView.Name = "rxListView";
            this.rxListView.Size = new System.Drawing.Size(634, 290);
            this.rxListView.TabIndex = 0;
            this.rxListView.UseCompatibleStateImageBehavior = false;
            this.rxListView.View = System.Windows.Forms.View.Details;
            // 
            // chType
            // 
            this.chType.Text = "Type";
            this.chType.Width = 75;
            // 
            // chMessage
            // 
            this.chMessage.Text = "Message";
            this.chMessage.Width = 328;
            // 
            // chSource
            // 
            this.chSource.Text = "Source";
            this.chSource.Width = 101;
            // 
            // chTime
            // 
            this.chTime.Text = "Time";
            this.chTime.Width = 96;
            // 
            // progBarLog
            // 
            this.progBarLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progBarLog.Location = new System.Drawing.Point(0, 0);
            this.progBarLog.Name = "progBarLog";
            this.progBarLog.Size = new System.Drawing.Size(634, 25);
            this.progBarLog.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rxListView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.progBarLog);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(634, 319);
            this.splitContainer1.SplitterDistance = 290;
            this.splitContainer1.TabIndex = 2;
            // 
            // CtrlLogListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CtrlLogListView";
            this.Size = new System.Drawing.Size(634, 319);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="bDisposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool bDisposing)
        {
            // The finally makes base disposal run even if releasing the container throws.
            if (bDisposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }
    }
}
