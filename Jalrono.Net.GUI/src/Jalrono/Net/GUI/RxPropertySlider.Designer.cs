using System;
using System.Drawing;
using System.Windows.Forms;
using RxNET.GUI;

namespace Jalrono.Net.GUI {
    
    
    public delegate string ValueToStringHandler(double value);
    
    [global::System.ComponentModel.DefaultEvent("ValueChanged")]
    [global::System.ComponentModel.DefaultProperty("Value")]
    public partial class RxPropertySlider : System.Windows.Forms.UserControl, System.ComponentModel.ISupportInitialize {
        
        [global::System.ComponentModel.DescriptionAttribute("Occurs when the slider moves.")]
        [global::System.ComponentModel.CategoryAttribute("RxEvent")]
        public virtual event System.EventHandler ValueChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_xValueChangedHandler = ((System.EventHandler)(System.Delegate.Combine(m_xValueChangedHandler, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_xValueChangedHandler = ((System.EventHandler)(System.Delegate.Remove(m_xValueChangedHandler, value)));
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_ValueChanged(object sender, System.EventArgs e) {
            System.EventHandler handler;
            handler = this.m_xValueChangedHandler;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        [global::System.ComponentModel.DescriptionAttribute("Occurs when the user releases the slider with a changed value.")]
        [global::System.ComponentModel.CategoryAttribute("RxEvent")]
        public event System.EventHandler ValueCompletely
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_xValueCompletelyHandler = ((System.EventHandler)(System.Delegate.Combine(m_xValueCompletelyHandler, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_xValueCompletelyHandler = ((System.EventHandler)(System.Delegate.Remove(m_xValueCompletelyHandler, value)));
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        protected void raise_ValueCompletely(object sender, System.EventArgs e) {
            System.EventHandler handler;
            handler = this.m_xValueCompletelyHandler;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        public event ValueToStringHandler ValueToString
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_xValueToStringHandler = ((ValueToStringHandler)(System.Delegate.Combine(m_xValueToStringHandler, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_xValueToStringHandler = ((ValueToStringHandler)(System.Delegate.Remove(m_xValueToStringHandler, value)));
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        protected string raise_ValueToString(double dValue) {
            ValueToStringHandler handler;
            handler = this.m_xValueToStringHandler;
            if ((handler != null)) {
                return handler(dValue);
            }
            return null;
        }
        
        private static global::System.Drawing.Drawing2D.GraphicsPath m_path = new global::System.Drawing.Drawing2D.GraphicsPath();
        
        public RxPropertySlider() {
            bool initMethodCalled = false;
            try {
                this.InitializeComponent();
                
                SetStyle(ControlStyles.UserPaint | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                
                m_bEventsDisabled = true;

                int width  = this.guiSlider.Width  - 1, 
                    height = this.guiSlider.Height - 1;

                // the previous slider's path and images are used by nothing else
                m_path.Dispose();
                m_path = new global::System.Drawing.Drawing2D.GraphicsPath();
                m_path.StartFigure();
                m_path.AddArc(0,           0,              2, 2, 180, 90);
                m_path.AddArc(width - 2, 0,                2, 2, 270, 90);
                m_path.AddArc(width - 2, height - 2, 2, 2, 0,   90);
                m_path.AddArc(0,           height - 2, 2, 2, 90, 90);
                m_path.CloseFigure();
                if (sm_xSliderImageBlue != null) sm_xSliderImageBlue.Dispose();
                if (sm_xSliderImageGray != null) sm_xSliderImageGray.Dispose();
	            Jalrono.Net.GUI.RxPropertySlider.sm_xSliderImageBlue = new global::System.Drawing.Bitmap(this.guiSlider.Width, guiSlider.Height);
	            Jalrono.Net.GUI.RxPropertySlider.sm_xSliderImageGray = new global::System.Drawing.Bitmap(this.guiSlider.Width, guiSlider.Height);
                Graphics g = Graphics.FromImage(sm_xSliderImageBlue);
                RxNET.GUI.RxDraw.HeaderBlue(g,  this.guiSlider.ClientSize);
                g.DrawPath(Pens.LightGray, m_path);
                g.Dispose();
                Graphics g2 = Graphics.FromImage(sm_xSliderImageGray);
                RxNET.GUI.RxDraw.HeaderGray(g2, this.guiSlider.ClientSize);
                g2.DrawPath(Pens.Gray,     m_path);
                g2.Dispose();

                m_decValue     = Convert.ToDecimal(50);
                m_decMinimum   = Convert.ToDecimal(0.0);
                m_decMaximum   = Convert.ToDecimal(100);

                this.m_dStep     = 1;
                this.m_uDecimalPlaces  = 2;
                this.m_sUnit     = "";
                this.InitialValue = m_decValue;

                this.guiToolStripRight.Renderer   = new ToolStripProfessionalRenderer(new RxColorTableSlider());
                this.guiToolStripLeft.Renderer    = new ToolStripProfessionalRenderer(new RxColorTableSlider());
                this.guiToolStripCaption.Renderer = new ToolStripProfessionalRenderer(new RxColorTableSlider());
                this.guiToolStripValue.Renderer   = new ToolStripProfessionalRenderer(new RxColorTableSlider());
                ValueToString += new ValueToStringHandler(OnValueToString);
                m_bEventsDisabled = false;
                
                this.CtrlToolTip.ToolTipTitle = "Property";
                this.CtrlToolTip.SetToolTip(this.guiToolStripValue, "Left click to reset this slider to its default value.\r\nRight click to directly input a new value.");
                this.ValueChangedEventDelay = 0;
                bIsInEditMode = false;
                initMethodCalled= true;
            }
            finally {
                if ((initMethodCalled == false)) {
                    base.Dispose(true);
                }
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxProperty")]
        [global::System.ComponentModel.DefaultValueAttribute("Caption")]
        public string Caption {
            get {
                return this.guiTSCaption.Text;
            }
            set {
                this.guiTSCaption.Text = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(decimal), "100.0")]
        public decimal Maximum {
            get {
                return this.m_decMaximum;
            }
            set {
                this.m_decMaximum = value;
                if (((this.m_bIsInitializing == false) 
                            && (this.m_bEventsDisabled == false))) {
                    if ((this.Maximum < this.Value)) {
                        this.Value = this.Maximum;
                    }
                }
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal Minimum {
            get {
                return this.m_decMinimum;
            }
            set {
                this.m_decMinimum = value;
                if (((this.m_bIsInitializing == false) 
                            && (this.m_bEventsDisabled == false))) {
                    if ((this.Minimum > this.Value)) {
                        this.Value = this.Minimum;
                    }
                }
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(decimal), "50.0")]
        public decimal Value {
            get {
                return this.m_decValue;
            }
            set {
                this.m_decValue = value;
                this.MoveToValue(value);
                this.SetValueString();
            }
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(typeof(decimal), "50.0")]
        private decimal InitialValue {
            get {
                return this.m_decInitialValue;
            }
            set {
                this.m_decInitialValue = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(1d)]
        public double Step {
            get {
                return this.m_dStep;
            }
            set {
                if ((value <= 0)) {
                    throw new System.ArgumentException("Step has to be positive.");
                }
                this.m_dStep = value;
                this.guiTS1R.ToolTipText = "+" + System.Convert.ToString(value);
                this.guiTS3R.ToolTipText = "+" + System.Convert.ToString((this.m_dStep * 3));
                this.guiTS1L.ToolTipText = "-" + System.Convert.ToString(this.m_dStep);
                this.guiTS3L.ToolTipText = "-" + System.Convert.ToString((this.m_dStep * 3));
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyValue")]
        [global::System.ComponentModel.DefaultValueAttribute(2)]
        public uint DecimalPlaces {
            get {
                return this.m_uDecimalPlaces;
            }
            set {
                this.m_uDecimalPlaces = value;
                if (((this.m_bIsInitializing == false) 
                            && (this.m_bEventsDisabled == false))) {
                    SetValueString();
                }
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxProperty")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Unit {
            get {
                return this.m_sUnit;
            }
            set {
                this.m_sUnit = value;
                if (((this.m_bIsInitializing == false) 
                            && (this.m_bEventsDisabled == false))) {
                    SetValueString();
                }
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxProperty")]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint ValueChangedEventDelay {
            get {
                return this.m_uValueChangedEventDelay;
            }
            set {
                this.m_uValueChangedEventDelay = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyToolTip")]
        [global::System.ComponentModel.DefaultValueAttribute(System.Windows.Forms.ToolTipIcon.Info)]
        public System.Windows.Forms.ToolTipIcon ToolTipIcon {
            get {
                return this.CtrlToolTip.ToolTipIcon;
            }
            set {
                this.CtrlToolTip.ToolTipIcon = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyToolTip")]
        [global::System.ComponentModel.DefaultValueAttribute(5000)]
        public int ToolTipDelay {
            get {
                return this.CtrlToolTip.AutoPopDelay;
            }
            set {
                this.CtrlToolTip.AutoPopDelay = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyToolTip")]
        [global::System.ComponentModel.DefaultValueAttribute("Property")]
        public string ToolTipTitle {
            get {
                return this.CtrlToolTip.ToolTipTitle;
            }
            set {
                this.CtrlToolTip.ToolTipTitle = value;
            }
        }
        
        [global::System.ComponentModel.CategoryAttribute("RxPropertyToolTip")]
        [global::System.ComponentModel.EditorAttribute(typeof(global::System.ComponentModel.Design.MultilineStringEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ToolTipText {
            get {
                return this.CtrlToolTip.GetToolTip(this.guiToolStripCaption);
            }
            set {
                this.CtrlToolTip.SetToolTip(this.guiToolStripCaption, value);
                this.CtrlToolTip.SetToolTip(this.guiSlider, value);
            }
        }
        
        public override global::System.Drawing.Font Font {
            get {
                return this.guiTSCaption.Font;
            }
            set {
                this.guiTSCaption.Font = value;
                this.guiTSValue.Font = value;
            }
        }
        
        private System.EventHandler m_xValueChangedHandler;
        
        private System.EventHandler m_xValueCompletelyHandler;
        
        private decimal m_decInitialValue;
        
        private uint m_uValueChangedEventDelay;
        
        private bool bIsInEditMode;
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.ToolTip CtrlToolTip;
        
        private System.Windows.Forms.Timer CtrlEventDelayTimer;
        
        private System.Windows.Forms.TextBox textBox1;
        
        private System.Windows.Forms.Panel RootPanel;
        
        private System.Windows.Forms.ToolStrip guiToolStripCaption;
        
        private System.Windows.Forms.ToolStripLabel guiTSCaption;
        
        private System.Windows.Forms.ToolStrip guiToolStripLeft;
        
        private System.Windows.Forms.ToolStripButton guiTS1L;
        
        private System.Windows.Forms.ToolStripButton guiTS3L;
        
        private System.Windows.Forms.PictureBox guiSliderBG;
        
        private System.Windows.Forms.PictureBox guiSlider;
        
        private System.Windows.Forms.ToolStrip guiToolStripRight;
        
        private System.Windows.Forms.ToolStripButton guiTS1R;
        
        private System.Windows.Forms.ToolStripButton guiTS3R;
        
        private System.Windows.Forms.ToolStrip guiToolStripValue;
        
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        
        private System.Windows.Forms.Timer guiClickTimer;
        
        private System.Windows.Forms.ToolStripTextBox guiTSValue;
        
        private static global::System.Drawing.Bitmap sm_xSliderImageBlue;
        
        private static global::System.Drawing.Bitmap sm_xSliderImageGray;
        
        private bool m_bEventsDisabled;
        
        private bool m_bIsOverSliderButton;
        
        private bool m_bIsDragging;
        
        private bool m_bIsInitializing;
        
        private bool m_bMouseOverControl;
        
        private bool m_bIsEditing;
        
        private double m_dStep;
        
        private string m_sUnit;
        
        private uint m_uDecimalPlaces;
        
        private int m_iStartSliderLeft;
        
        private int m_xStartXScreen;
        
        private decimal m_decMaximum;
        
        private decimal m_decMinimum;
        
        private decimal m_decValue;
        
        private decimal m_decMouseDownValue;
        
        private global::System.Windows.Forms.ToolStripButton m_guiDownButton;
        
        private global::System.Drawing.Bitmap m_xSliderImage;

        private ValueToStringHandler m_xValueToStringHandler;
        
        private void Cleanup_Dispose() {
            System.ComponentModel.IContainer container = this.components;
            if ((container != null)) {
                container.Dispose();
            }
        }
        
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(Jalrono.Net.GUI.RxPropertySlider));
            this.CtrlToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.CtrlEventDelayTimer = new System.Windows.Forms.Timer(this.components);
            this.RootPanel = new System.Windows.Forms.Panel();
            this.guiToolStripCaption = new System.Windows.Forms.ToolStrip();
            this.guiTSCaption = new System.Windows.Forms.ToolStripLabel();
            this.guiToolStripLeft = new System.Windows.Forms.ToolStrip();
            this.guiTS1L = new System.Windows.Forms.ToolStripButton();
            this.guiTS3L = new System.Windows.Forms.ToolStripButton();
            this.guiSliderBG = new System.Windows.Forms.PictureBox();
            this.guiSlider = new System.Windows.Forms.PictureBox();
            this.guiToolStripRight = new System.Windows.Forms.ToolStrip();
            this.guiTS1R = new System.Windows.Forms.ToolStripButton();
            this.guiTS3R = new System.Windows.Forms.ToolStripButton();
            this.guiToolStripValue = new System.Windows.Forms.ToolStrip();
            this.guiTSValue = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.guiClickTimer = new System.Windows.Forms.Timer(this.components);
            this.RootPanel.SuspendLayout();
            this.guiToolStripCaption.SuspendLayout();
            this.guiToolStripLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guiSliderBG)).BeginInit();
            this.guiSliderBG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guiSlider)).BeginInit();
            this.guiToolStripRight.SuspendLayout();
            this.guiToolStripValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // CtrlToolTip
            // 
            this.CtrlToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // CtrlEventDelayTimer
            // 
            this.CtrlEventDelayTimer.Tick += new System.EventHandler(this.CtrlEventDelayTimer_Tick);
            // 
            // RootPanel
            // 
            this.RootPanel.Controls.Add(this.guiToolStripCaption);
            this.RootPanel.Controls.Add(this.guiToolStripLeft);
            this.RootPanel.Controls.Add(this.guiSliderBG);
            this.RootPanel.Controls.Add(this.guiToolStripRight);
            this.RootPanel.Controls.Add(this.guiToolStripValue);
            this.RootPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.RootPanel.Location = new System.Drawing.Point(0, 0);
            this.RootPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RootPanel.Name = "RootPanel";
            this.RootPanel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.RootPanel.Size = new System.Drawing.Size(300, 24);
            this.RootPanel.TabIndex = 14;
            // 
            // guiToolStripCaption
            // 
            this.guiToolStripCaption.CanOverflow = false;
            this.guiToolStripCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiToolStripCaption.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiToolStripCaption.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiToolStripCaption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiToolStripCaption.ImageScalingSize = new System.Drawing.Size(14, 14);
            this.guiToolStripCaption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTSCaption});
            this.guiToolStripCaption.Location = new System.Drawing.Point(0, 1);
            this.guiToolStripCaption.MinimumSize = new System.Drawing.Size(80, 14);
            this.guiToolStripCaption.Name = "guiToolStripCaption";
            this.guiToolStripCaption.Padding = new System.Windows.Forms.Padding(0);
            this.guiToolStripCaption.Size = new System.Drawing.Size(88, 22);
            this.guiToolStripCaption.TabIndex = 4;
            this.guiToolStripCaption.Text = "toolStrip2";
            // 
            // guiTSCaption
            // 
            this.guiTSCaption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.guiTSCaption.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiTSCaption.Margin = new System.Windows.Forms.Padding(0);
            this.guiTSCaption.Name = "guiTSCaption";
            this.guiTSCaption.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.guiTSCaption.Size = new System.Drawing.Size(62, 22);
            this.guiTSCaption.Text = "Brightness";
            // 
            // guiToolStripLeft
            // 
            this.guiToolStripLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.guiToolStripLeft.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiToolStripLeft.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiToolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiToolStripLeft.ImageScalingSize = new System.Drawing.Size(14, 14);
            this.guiToolStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTS1L,
            this.guiTS3L});
            this.guiToolStripLeft.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.guiToolStripLeft.Location = new System.Drawing.Point(88, 1);
            this.guiToolStripLeft.MinimumSize = new System.Drawing.Size(27, 14);
            this.guiToolStripLeft.Name = "guiToolStripLeft";
            this.guiToolStripLeft.Padding = new System.Windows.Forms.Padding(0);
            this.guiToolStripLeft.Size = new System.Drawing.Size(27, 22);
            this.guiToolStripLeft.TabIndex = 3;
            this.guiToolStripLeft.Text = "toolStrip2";
            this.guiToolStripLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiToolStripLeft_MouseUp);
            // 
            // guiTS1L
            // 
            this.guiTS1L.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.guiTS1L.AutoSize = false;
            this.guiTS1L.AutoToolTip = false;
            this.guiTS1L.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTS1L.Image = ((System.Drawing.Image)(resources.GetObject("guiTS1L.Image")));
            this.guiTS1L.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.guiTS1L.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTS1L.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTS1L.Margin = new System.Windows.Forms.Padding(0);
            this.guiTS1L.Name = "guiTS1L";
            this.guiTS1L.Size = new System.Drawing.Size(10, 14);
            this.guiTS1L.Text = "-";
            this.guiTS1L.Click += new System.EventHandler(this.guiTSLeft_Click);
            this.guiTS1L.MouseDown += new System.Windows.Forms.MouseEventHandler(this.guiTSLeft_MouseDown);
            this.guiTS1L.MouseEnter += new System.EventHandler(this.guiTSLeft_MouseEnter);
            this.guiTS1L.MouseLeave += new System.EventHandler(this.guiTSLeft_MouseLeave);
            this.guiTS1L.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiTSLeft_MouseUp);
            // 
            // guiTS3L
            // 
            this.guiTS3L.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.guiTS3L.AutoSize = false;
            this.guiTS3L.AutoToolTip = false;
            this.guiTS3L.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTS3L.Image = ((System.Drawing.Image)(resources.GetObject("guiTS3L.Image")));
            this.guiTS3L.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.guiTS3L.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTS3L.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTS3L.Margin = new System.Windows.Forms.Padding(0);
            this.guiTS3L.Name = "guiTS3L";
            this.guiTS3L.Size = new System.Drawing.Size(14, 14);
            this.guiTS3L.Text = "--";
            this.guiTS3L.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.guiTS3L.Click += new System.EventHandler(this.guiTSLeftLeft_Click);
            this.guiTS3L.MouseDown += new System.Windows.Forms.MouseEventHandler(this.guiTSLeftLeft_MouseDown);
            this.guiTS3L.MouseEnter += new System.EventHandler(this.guiTSLeftLeft_MouseEnter);
            this.guiTS3L.MouseLeave += new System.EventHandler(this.guiTSLeftLeft_MouseLeave);
            this.guiTS3L.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiTSLeftLeft_MouseUp);
            // 
            // guiSliderBG
            // 
            this.guiSliderBG.Controls.Add(this.guiSlider);
            this.guiSliderBG.Dock = System.Windows.Forms.DockStyle.Right;
            this.guiSliderBG.Location = new System.Drawing.Point(115, 1);
            this.guiSliderBG.Margin = new System.Windows.Forms.Padding(0);
            this.guiSliderBG.MinimumSize = new System.Drawing.Size(100, 14);
            this.guiSliderBG.Name = "guiSliderBG";
            this.guiSliderBG.Padding = new System.Windows.Forms.Padding(2);
            this.guiSliderBG.Size = new System.Drawing.Size(100, 22);
            this.guiSliderBG.TabIndex = 2;
            this.guiSliderBG.TabStop = false;
            this.guiSliderBG.Paint += new System.Windows.Forms.PaintEventHandler(this.guiPanelSliderBG_Paint);
            // 
            // guiSlider
            // 
            this.guiSlider.BackColor = System.Drawing.Color.White;
            this.guiSlider.Cursor = System.Windows.Forms.Cursors.Hand;
            this.guiSlider.Location = new System.Drawing.Point(35, 7);
            this.guiSlider.Name = "guiSlider";
            this.guiSlider.Size = new System.Drawing.Size(20, 8);
            this.guiSlider.TabIndex = 0;
            this.guiSlider.TabStop = false;
            this.guiSlider.Paint += new System.Windows.Forms.PaintEventHandler(this.guiPanelSlider_Paint);
            this.guiSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PBSlider_MouseDown);
            this.guiSlider.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PBSlider_MouseMove);
            this.guiSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PBSlider_MouseUp);
            // 
            // guiToolStripRight
            // 
            this.guiToolStripRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.guiToolStripRight.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiToolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiToolStripRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTS1R,
            this.guiTS3R});
            this.guiToolStripRight.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.guiToolStripRight.Location = new System.Drawing.Point(215, 1);
            this.guiToolStripRight.MinimumSize = new System.Drawing.Size(30, 14);
            this.guiToolStripRight.Name = "guiToolStripRight";
            this.guiToolStripRight.Padding = new System.Windows.Forms.Padding(0);
            this.guiToolStripRight.Size = new System.Drawing.Size(30, 22);
            this.guiToolStripRight.TabIndex = 1;
            this.guiToolStripRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiToolStripRight_MouseUp);
            // 
            // guiTS1R
            // 
            this.guiTS1R.AutoSize = false;
            this.guiTS1R.AutoToolTip = false;
            this.guiTS1R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTS1R.Image = ((System.Drawing.Image)(resources.GetObject("guiTS1R.Image")));
            this.guiTS1R.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.guiTS1R.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTS1R.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTS1R.Margin = new System.Windows.Forms.Padding(0);
            this.guiTS1R.Name = "guiTS1R";
            this.guiTS1R.Size = new System.Drawing.Size(10, 14);
            this.guiTS1R.Text = "+";
            this.guiTS1R.Click += new System.EventHandler(this.guiTSRight_Click);
            this.guiTS1R.MouseDown += new System.Windows.Forms.MouseEventHandler(this.guiTSRight_MouseDown);
            this.guiTS1R.MouseEnter += new System.EventHandler(this.guiTSRight_MouseEnter);
            this.guiTS1R.MouseLeave += new System.EventHandler(this.guiTSRight_MouseLeave);
            this.guiTS1R.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiTSRight_MouseUp);
            // 
            // guiTS3R
            // 
            this.guiTS3R.AutoSize = false;
            this.guiTS3R.AutoToolTip = false;
            this.guiTS3R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTS3R.Image = ((System.Drawing.Image)(resources.GetObject("guiTS3R.Image")));
            this.guiTS3R.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTS3R.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTS3R.Margin = new System.Windows.Forms.Padding(0);
            this.guiTS3R.Name = "guiTS3R";
            this.guiTS3R.Size = new System.Drawing.Size(14, 14);
            this.guiTS3R.Text = "++";
            this.guiTS3R.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.guiTS3R.Click += new System.EventHandler(this.guiTSRightRight_Click);
            this.guiTS3R.MouseDown += new System.Windows.Forms.MouseEventHandler(this.guiTSRightRight_MouseDown);
            this.guiTS3R.MouseEnter += new System.EventHandler(this.guiTSRightRight_MouseEnter);
            this.guiTS3R.MouseLeave += new System.EventHandler(this.guiTSRightRight_MouseLeave);
            this.guiTS3R.MouseUp += new System.Windows.Forms.MouseEventHandler(this.guiTSRightRight_MouseUp);
            // 
            // guiToolStripValue
            // 
            this.guiToolStripValue.AutoSize = false;
            this.guiToolStripValue.CanOverflow = false;
            this.guiToolStripValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.guiToolStripValue.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiToolStripValue.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiToolStripValue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTSValue});
            this.guiToolStripValue.Location = new System.Drawing.Point(245, 1);
            this.guiToolStripValue.MinimumSize = new System.Drawing.Size(34, 14);
            this.guiToolStripValue.Name = "guiToolStripValue";
            this.guiToolStripValue.Padding = new System.Windows.Forms.Padding(0);
            this.guiToolStripValue.Size = new System.Drawing.Size(55, 22);
            this.guiToolStripValue.TabIndex = 5;
            // 
            // guiTSValue
            // 
            this.guiTSValue.BackColor = System.Drawing.Color.White;
            this.guiTSValue.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiTSValue.Margin = new System.Windows.Forms.Padding(0);
            this.guiTSValue.MaxLength = 10;
            this.guiTSValue.Name = "guiTSValue";
            this.guiTSValue.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.guiTSValue.ReadOnly = true;
            this.guiTSValue.Size = new System.Drawing.Size(54, 22);
            this.guiTSValue.Text = "0000.00";
            this.guiTSValue.Leave += new System.EventHandler(this.guiTSValue_Leave);
            this.guiTSValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.guiTSValue_KeyPress);
            this.guiTSValue.Click += new System.EventHandler(this.guiTSValue_Click);
            this.guiTSValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.guiTSValue_MouseMove);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(10, 14);
            this.toolStripButton1.Text = "+";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(14, 14);
            this.toolStripButton2.Text = "++";
            this.toolStripButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(32, 12);
            this.toolStripLabel1.Text = "000.00";
            // 
            // guiClickTimer
            // 
            this.guiClickTimer.Tick += new System.EventHandler(this.guiClickTimer_Tick);
            // 
            // RxPropertySlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.RootPanel);
            this.DoubleBuffered = true;
            this.Name = "RxPropertySlider";
            this.Size = new System.Drawing.Size(300, 24);
            this.RootPanel.ResumeLayout(false);
            this.RootPanel.PerformLayout();
            this.guiToolStripCaption.ResumeLayout(false);
            this.guiToolStripCaption.PerformLayout();
            this.guiToolStripLeft.ResumeLayout(false);
            this.guiToolStripLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guiSliderBG)).EndInit();
            this.guiSliderBG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.guiSlider)).EndInit();
            this.guiToolStripRight.ResumeLayout(false);
            this.guiToolStripRight.PerformLayout();
            this.guiToolStripValue.ResumeLayout(false);
            this.guiToolStripValue.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
