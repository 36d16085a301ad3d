/*
 * Hosts a TrackBar and a NumericUpDown as tool strip items. Each host builds its control in a
 * static factory, because the ToolStripControlHost base constructor needs the control before the
 * item exists. The typed TrackBar and UpDown properties cast Control back, and Value reads and
 * writes straight through. The track bar host forwards the inner control's ValueChanged as its own
 * event, hooking and unhooking it when the base class subscribes or unsubscribes the hosted
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

public class RxCustomTrackBar : TrackBar
{
    #region Create the inner control

    /// <summary>
    /// Skips handle creation once the control is disposed, so a late handle request does nothing
    /// instead of reaching TrackBar.
    /// </summary>
    protected override void CreateHandle()
    {
        if (!this.IsDisposed)
        {
            base.CreateHandle();
        }
    }

    #endregion

}

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All), ToolboxBitmap(typeof(TrackBar))]
    public class RxToolStripTrackBar : ToolStripControlHost
    {
        #region Constructor
        public RxToolStripTrackBar()
            : base(CreateControlInstance())
        {
        }

        /// <summary>
        /// Ignores the constraint and reports the hosted control's current size, so the strip lays
        /// the item out at the track bar's own size.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            return Control.Size;
        }

        private static Control CreateControlInstance()
        {
            RxCustomTrackBar trackBar = new RxCustomTrackBar();
            // Turning AutoSize off lets the 16-pixel height stand instead of the height the track
            // bar would size itself to.
            trackBar.AutoSize = false;
            trackBar.Height = 16;
            return trackBar;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Outside the track bar's Minimum to Maximum range the setter throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return TrackBar.Value; }
            set { TrackBar.Value = value; }
        }

        public RxCustomTrackBar TrackBar
        {
            get
            {
                return (RxCustomTrackBar)Control;
            }
        }
        #endregion

        #region Evens

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            // Add event handler for the ValueChanged event.
            ((RxCustomTrackBar)control).ValueChanged += new System.EventHandler(trackBar_ValueChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            // Remove event handler for the ValueChanged event.
            ((RxCustomTrackBar)control).ValueChanged -= new System.EventHandler(trackBar_ValueChanged);
        }

        /// <summary>
        /// The sender passed on is the inner track bar, not this item.
        /// </summary>
        protected void trackBar_ValueChanged(object sender, System.EventArgs e)
        {
            // Raise the ValueCHanged event from the ToolStripItem.
            if (this.ValueChanged != null)
            {
                this.ValueChanged(sender, e);
            }
        }

        public event System.EventHandler ValueChanged;

        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                return new System.Drawing.Size(200, 16);
            }
        }
        #endregion
    }

[System.ComponentModel.DesignerCategory("code")]
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip)]
public class RxToolStripUpDown : ToolStripControlHost
{
    #region Constructor
    public RxToolStripUpDown()
        : base(CreateControlInstance())
    {
    }

    #endregion

    #region Properties

    public NumericUpDown UpDown
    {
        get
        {
            return (NumericUpDown)Control;
        }
    }
    private static Control CreateControlInstance()
    {
        NumericUpDown numericUpDown = new NumericUpDown();

        Panel p = new Panel();
        Label frame = new Label();
        frame.Text = "Frame: ";
        frame.Dock = DockStyle.Left;
        p.Controls.Add(frame);
        numericUpDown.Dock = System.Windows.Forms.DockStyle.Left;
        p.Controls.Add(numericUpDown);

        return numericUpDown;
    }

    /// <summary>
    /// Outside the spinner's Minimum to Maximum range, 0 to 100 unless changed, the setter throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    [DefaultValue(0)]
    public decimal Value
    {
        get { return UpDown.Value; }
        set { UpDown.Value = value; }
    }

    #endregion

    #region Evens

    protected override void OnSubscribeControlEvents(Control control)
    {
        base.OnSubscribeControlEvents(control);
        ((NumericUpDown)control).ValueChanged += new System.EventHandler(trackBar_ValueChanged);
    }

    protected override void OnUnsubscribeControlEvents(Control control)
    {
        base.OnUnsubscribeControlEvents(control);
        ((NumericUpDown)control).ValueChanged -= new System.EventHandler(trackBar_ValueChanged);
    }

    /// <summary>
    /// Raises this item's ValueChanged with the sender it was given, and does nothing when there
    /// are no subscribers.
    /// </summary>
    protected void trackBar_ValueChanged(object sender, System.EventArgs e)
    {
        // Raise the ValueCHanged event from the ToolStripItem.
        if (this.ValueChanged != null)
        {
            this.ValueChanged(sender, e);
        }
    }

    public event System.EventHandler ValueChanged;
  
    /// <summary>
    /// Same 200 by 16 default as the track bar host.
    /// </summary>
    protected override System.Drawing.Size DefaultSize
    {
        get
        {
            return new System.Drawing.Size(200, 16);
        }
    }
    #endregion
}
