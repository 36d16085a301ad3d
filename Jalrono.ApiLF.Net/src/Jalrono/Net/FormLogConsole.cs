/*
 * Defines the log window: a tab control with a log tab that holds the list control and a
 * device-info tab that appears only once information arrives. Its public methods may be called
 * from any thread and repost themselves to the window's own thread with BeginInvoke. The
 * ManualResetEvent passed in is set when the window is first shown and reset after it closes, so
 * the owner knows when calls will be delivered. A close by the user only minimizes the window,
 * while End sets a flag first so that its own Close goes through.
 */
namespace Jalrono.Net
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using System.Resources;

    public class FormLogConsole : Form
    {
        /// <summary>
        /// False until End runs, and FormLogConsole_FormClosing cancels every close while it stays
        /// false.
        /// </summary>
        protected bool m_bDoClose;
        protected ManualResetEvent m_evInitDone;
        protected ResourceManager m_xResMgr;
        private CtrlLogListView xLogListView;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.TabControl tabCtrlLog;
        private System.Windows.Forms.TabPage tabPgLog;
        private System.Windows.Forms.TabPage tabPgCuda;
        private System.Windows.Forms.RichTextBox rtboxCuda;

        public FormLogConsole(ManualResetEvent evInitDone)
        {
            try
            {
                InitializeComponent();

                xLogListView = new CtrlLogListView();
                tabPgLog.Controls.Add(xLogListView);
                xLogListView.Dock = System.Windows.Forms.DockStyle.Fill;
                // The device tab stays hidden until SetCudaDeviceInfo first adds it back.
                tabCtrlLog.TabPages.Remove(tabPgCuda);

                // A missing resource set, or an object that is not an Icon, makes this throw, and
                // the catch below then disposes the form and rethrows.
                m_xResMgr = new ResourceManager("Jalrono.ApiLF.App", GetType().Assembly);
                Icon = (Icon)(m_xResMgr.GetObject("RxLive"));
                m_evInitDone = evInitDone;
                m_bDoClose = false;
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        public delegate void Delegate_Void();
        public void End()
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns at once, so the window may still be open when this call
                // returns.
                BeginInvoke(new Delegate_Void(End));
            }
            else
            {
                // The flag must be set before Close, or FormClosing would cancel this close too.
                m_bDoClose = true;
                Close();
            }
        }

        public delegate void Delegate_Message(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue);
        public void AddLogMessage(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue)
        {
            if (InvokeRequired)
            {
                // Arguments are boxed into the array in the delegate's parameter order, and calls
                // posted from one thread run in the order they were posted.
                BeginInvoke(new Delegate_Message(AddLogMessage), new object[] { eSource, eMsg, sSourceName, sMessage, iValue });
            }
            else
            {
                xLogListView.AddMessage(eSource, eMsg, sSourceName, sMessage, iValue);
            }
        }

        public delegate void Delegate_String(string sText);
        public void SetCudaDeviceInfo(string sInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Delegate_String(SetCudaDeviceInfo), sInfo);
            }
            else
            {
                // The check stops repeated calls from adding the tab twice, and each call replaces
                // the whole text.
                if (!tabCtrlLog.TabPages.Contains(tabPgCuda))
                {
                    tabCtrlLog.TabPages.Add(tabPgCuda);
                }
                rtboxCuda.Text = sInfo;
            }
        }

        private System.ComponentModel.IContainer components;

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.tabCtrlLog = new System.Windows.Forms.TabControl();
            this.tabPgLog = new System.Windows.Forms.TabPage();
            this.tabPgCuda = new System.Windows.Forms.TabPage();
            this.rtboxCuda = new System.Windows.Forms.RichTextBox();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabCtrlLog.SuspendLayout();
            this.tabPgCuda.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabCtrlLog);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(751, 213);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(751, 262);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(751, 24);
            this.statusStrip1.TabIndex = 0;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(634, 19);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "OK";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 18);
            // 
            // tabCtrlLog
            // 
            this.tabCtrlLog.Controls.Add(this.tabPgLog);
            this.tabCtrlLog.Controls.Add(this.tabPgCuda);
            this.tabCtrlLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlLog.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlLog.Multiline = true;
            this.tabCtrlLog.Name = "tabCtrlLog";
            this.tabCtrlLog.SelectedIndex = 0;
            this.tabCtrlLog.Size = new System.Drawing.Size(751, 213);
            this.tabCtrlLog.TabIndex = 0;
            // 
            // tabPgLog
            // 
            this.tabPgLog.Location = new System.Drawing.Point(4, 22);
            this.tabPgLog.Name = "tabPgLog";
            this.tabPgLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPgLog.Size = new System.Drawing.Size(743, 187);
            this.tabPgLog.TabIndex = 0;
            this.tabPgLog.Text = "Log";
            this.tabPgLog.UseVisualStyleBackColor = true;
            // 
            // tabPgCuda
            // 
            this.tabPgCuda.Controls.Add(this.rtboxCuda);
            this.tabPgCuda.Location = new System.Drawing.Point(4, 22);
            this.tabPgCuda.Name = "tabPgCuda";
            this.tabPgCuda.Padding = new System.Windows.Forms.Padding(3);
            this.tabPgCuda.Size = new System.Drawing.Size(743, 187);
            this.tabPgCuda.TabIndex = 1;
            this.tabPgCuda.Text = "Cuda";
            this.tabPgCuda.UseVisualStyleBackColor = true;
            // 
            // rtboxCuda
            // 
            this.rtboxCuda.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtboxCuda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtboxCuda.Location = new System.Drawing.Point(3, 3);
            this.rtboxCuda.Name = "rtboxCuda";
            this.rtboxCuda.Size = new System.Drawing.Size(737, 181);
            this.rtboxCuda.TabIndex = 0;
            this.rtboxCuda.Text = "";
            // 
            // FormLogConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 262);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "FormLogConsole";
            this.Text = "Dorbemex Lightfield Engine Log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLogConsole_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLogConsole_FormClosed);
            this.Shown += new System.EventHandler(this.FormLogConsole_Shown);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabCtrlLog.ResumeLayout(false);
            this.tabPgCuda.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void FormLogConsole_Shown(object sender, EventArgs e)
        {
            // Releases the wait in LogConsoleManager.Start and opens the gate that its forwarding
            // methods check.
            m_evInitDone.Set();
        }

        private void FormLogConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bDoClose)
            {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
            }
        }

        private void FormLogConsole_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Once the event is reset, the manager's forwarding methods stop posting to this
            // window.
            m_evInitDone.Reset();
        }

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="bDisposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool bDisposing)
        {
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
