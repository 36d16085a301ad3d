/*
 * Hosts a vertical, scrollable stack of ParamGroupCollection controls and supplies design-time
 * behavior for the panel and for the nested ParamGroupCollection and ParamGroup controls. The
 * panel keeps an observable list of collections. Every change to that list clears the inner scroll
 * host and re-adds all items, and the ControlAdded handler docks each one to the top. The
 * designers add verbs that create children inside a designer transaction, limit what each level
 * may parent, and clear or replace snap lines. They also let a click on a collapse button toggle
 * Collapsed on the design surface.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Jalrono.Net.GUI
{
    [Designer(typeof(ParamScrollPanelDesigner))]
    public class ParamScrollPanel : UserControl
    {
        /// <summary>
        /// Inner scroll host that holds the group collections; it fills the whole panel.
        /// </summary>
        private XtraScrollableControl xtraScrollableControl1;

        /// <summary>
        /// Backing list behind GroupCollections; the scroll host's children are always rebuilt from
        /// it, so it decides what is shown and in what order.
        /// </summary>
        private ObservableCollection<ParamGroupCollection> m_lGroupCollections;
        private Container components = null;

        public ParamScrollPanel()
        {
            // If building the controls or the list fails, the partly built control is disposed
            // before the exception is rethrown unchanged.
            try
            {
                InitializeComponent();

                m_lGroupCollections = new ObservableCollection<ParamGroupCollection>();
                // Subscribed before any item exists, so every later change rebuilds the child
                // controls, including the adds written by designer serialization.
                m_lGroupCollections.CollectionChanged += OnGroupCollectionsChanged;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Every kind of change, whether add, remove, move or reset, is handled by rebuilding all
        /// children from the list, so the cost grows with the list size.
        /// </summary>
        public void OnGroupCollectionsChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Layout is suspended so the clear-and-refill pass lays the children out once at the
            // end instead of after each add.
            xtraScrollableControl1.SuspendLayout();

            xtraScrollableControl1.Controls.Clear();
            // Items are added from last to first. With top docking, the control added last is
            // placed first, so index 0 appears at the top: for items A, B and C the adds go C, B,
            // A and the panel shows A, B, C from the top down.
            for (int i = m_lGroupCollections.Count - 1; i >= 0; i--)
                xtraScrollableControl1.Controls.Add(m_lGroupCollections[i]);

            xtraScrollableControl1.ResumeLayout();
        }

        /// <summary>
        /// Goes through the observable list rather than Controls, so the rebuild keeps the list and
        /// the visible controls in step.
        /// </summary>
        public void AddGroupCollection(ParamGroupCollection xGroupCollection)
        {
            GroupCollections.Add(xGroupCollection);
        }

        /// <summary>
        /// Serialized by content, so generated code adds each item to the existing list; with no
        /// setter, the list instance is never replaced.
        /// </summary>
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Dorbemex")]
        public ObservableCollection<ParamGroupCollection> GroupCollections
        {
            get
            {
                return m_lGroupCollections;
            }
        }

        /// <summary>
        /// Disposes the components container only when it is non-null; it is called only from
        /// Dispose when disposing is true.
        /// </summary>
        private void _DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
    	    xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
    	    SuspendLayout();
    	    //
    	    // xtraScrollableControl1
    	    //
    	    this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
    	    this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
    	    this.xtraScrollableControl1.Name = "xtraScrollableControl1";
    	    this.xtraScrollableControl1.Size = new System.Drawing.Size(311, 654);
    	    this.xtraScrollableControl1.TabIndex = 2;
    	    this.xtraScrollableControl1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.guiGroupPanel_ControlAdded);
    	    //
    	    // ParamScrollPanel
    	    //
    	    AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    	    Controls.Add(this.xtraScrollableControl1);
    	    Name = "ParamScrollPanel";
    	    Size = new System.Drawing.Size(311, 654);
    	    ResumeLayout(false);
        }

        /// <summary>
        /// Docks every control added to the scroll host to the top, so stacked collections span its
        /// full width; this also runs for each re-add during a rebuild.
        /// </summary>
        private void guiGroupPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.Dock = DockStyle.Top;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure the base control is disposed even if releasing the
            // components throws.
            if (disposing) {

                try {
                    _DisposeComponents();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {

                base.Dispose(false);
            }
        }
    }

    public class ParamScrollPanelDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Cached in Initialize and used to announce changes to the panel, so undo and code
        /// serialization record them.
        /// </summary>
        public IComponentChangeService ChangeService;

        public override void Initialize(IComponent component)
        {
    	    base.Initialize(component);

    	    ChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));

    	    Verbs.Add(new DesignerVerb("Add Parameter Group Collection", new EventHandler(OnAddGroupCollection)));
        }

        public virtual ParamScrollPanel Control
        {
            get { return (ParamScrollPanel)Component; }
        }

        /// <summary>
        /// Reporting the collections as associated makes copy and delete of the panel include them.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get { return Control.GroupCollections; }
        }

        /// <summary>
        /// Returns the base list emptied, so the panel offers no snap lines.
        /// </summary>
        public override IList SnapLines
        {
            get
            {
                ArrayList snapLines = (System.Collections.ArrayList)base.SnapLines;
                snapLines.Clear();
                return snapLines;
            }
        }

        /// <summary>
        /// Only ParamGroupCollection instances may be dropped onto the panel; any other control,
        /// including null, is refused.
        /// </summary>
        public override bool CanParent(Control xControl)
        {
            return xControl is ParamGroupCollection;
        }

        // Private
        private void OnAddGroupCollection(Object sender, EventArgs e)
        {
            // Creating the component through the host sites it on the design surface; the
            // transaction groups creation and addition into one undo step.
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            DesignerTransaction trans = host.CreateTransaction("Add Parameter Group Collection");

            ParamGroupCollection xNewGroupColl = (ParamGroupCollection)host.CreateComponent(typeof(ParamGroupCollection));

            // The changing and changed notifications bracket the add, so the designer sees the
            // panel's content change and regenerates code.
            ChangeService.OnComponentChanging(Control, null);
            Control.AddGroupCollection(xNewGroupColl);
            ChangeService.OnComponentChanged(Control, null, null, null);

            trans.Commit();
        }
    }

    /// <summary>
    /// Design-time support for ParamGroupCollection: toggles Collapsed on a collapse-button click,
    /// adds a verb that creates ParamGroup children, and hides layout and behavior properties.
    /// </summary>
    public class ParamGroupCollectionDesigner : ParentControlDesigner
    {
        public IComponentChangeService ChangeService;

        public ParamGroupCollectionDesigner()
        {
    	    try {

        		AutoResizeHandles = true;
    	    }
    	    catch {

        		base.Dispose(true);
        		throw;
    	    }
        }

        public override void Initialize(IComponent component)
        {
    	    base.Initialize(component);

    	    ChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));

    	    Verbs.Add(new DesignerVerb("Add Parameter Group", new EventHandler(OnAddGroupColl)));
        }

        public virtual ParamGroupCollection Control
        {
            get { return (ParamGroupCollection)Component; }
        }

        public override ICollection AssociatedComponents
        {
            get { return Control.ParamGroups; }
        }

        /// <summary>
        /// Only moving and horizontal resizing get handles, so the height cannot be dragged in the
        /// designer.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get { return SelectionRules.Visible | SelectionRules.Moveable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable; }
        }

        public override IList SnapLines
        {
            get
            {
                ArrayList snapLines = (System.Collections.ArrayList)base.SnapLines;
                snapLines.Clear();
                return snapLines;
            }
        }

        /// <summary>
        /// Intercepts one mouse message before the base designer sees it; the message is always
        /// passed on, so selection still works as usual.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == 513)
            {
                // Cursor.Position is in screen coordinates and is mapped to the control's client
                // area before the hit test.
                Point pos = Cursor.Position;
                pos = Control.PointToClient(pos);

                if (Control.IsInsideCollapseButton(pos))
                {
                    bool bCollapsed = !Control.Collapsed;

                    // Raising the change events for Collapsed around the change, with the old and
                    // new value, marks the design as modified and lets undo restore the old state.
                    RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["Collapsed"]);
                    Control.Collapsed = bCollapsed;
                    RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["Collapsed"], !bCollapsed, bCollapsed);
                }
            }

            base.WndProc(ref msg);
        }

        /// <summary>
        /// Removing entries hides these properties from the property grid, including Dock, Location
        /// and Size, so the stacked layout cannot be changed by hand.
        /// </summary>
        protected override void PreFilterProperties(IDictionary xProperties)
        {
            // Remove unwanted properties.
            // These don't make sense on a GUI panel.
            xProperties.Remove("AccessibleDescription");
            xProperties.Remove("AccessibleName");
            xProperties.Remove("AccessibleRole");
            xProperties.Remove("BackgroundImage");
            xProperties.Remove("BackgroundImageLayout");
            xProperties.Remove("BorderStyle");
            xProperties.Remove("Cursor");
            xProperties.Remove("RightToLeft");
            xProperties.Remove("UseWaitCursor");

            xProperties.Remove("AllowDrop");
            xProperties.Remove("AutoValidate");
            xProperties.Remove("ContextMenuStrip");
            xProperties.Remove("Enabled");
            xProperties.Remove("ImeMode");
            xProperties.Remove("TabIndex");
            xProperties.Remove("TabStop");
            xProperties.Remove("Visible");

            xProperties.Remove("ApplicationSettings");
            xProperties.Remove("DataBindings");
            xProperties.Remove("Tag");
            xProperties.Remove("GenerateMember");
            xProperties.Remove("Modifiers");

            xProperties.Remove("CausesValidation");

            xProperties.Remove("Anchor");
            xProperties.Remove("AutoScroll");
            xProperties.Remove("AutoScrollMargin");
            xProperties.Remove("AutoScrollMinSize");
            xProperties.Remove("AutoSize");
            xProperties.Remove("AutoSizeMode");
            xProperties.Remove("Dock");
            xProperties.Remove("Location");
            xProperties.Remove("Margin");
            xProperties.Remove("MaximumSize");
            xProperties.Remove("MinimumSize");
            xProperties.Remove("Padding");
            xProperties.Remove("Size");

            base.PreFilterProperties(xProperties);
        }

        // Private
        private void OnAddGroupColl(Object sender, EventArgs e)
        {
            // Same transaction and change-notification pattern as the panel's verb, here adding a
            // new ParamGroup.
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            DesignerTransaction trans = host.CreateTransaction("Add Parameter Group");

            ParamGroup xNewParamGroup = (ParamGroup)host.CreateComponent(typeof(ParamGroup));

            ChangeService.OnComponentChanging(Control, null);
            Control.AddParamGroup(xNewParamGroup);
            ChangeService.OnComponentChanged(Control, null, null, null);

            trans.Commit();
        }
    }

    /// <summary>
    /// Design-time support for ParamGroup: opens its Content panel for design, aligns snap lines to
    /// that panel, and toggles Collapsed on a collapse-button click.
    /// </summary>
    public class ParamGroupDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
    	    base.Initialize(component);

    	    // Makes Content a nested design surface named Content, so controls can be dropped into
    	    // it and its contents get serialized.
    	    EnableDesignMode(((ParamGroup)component).Content, "Content");
        }

        public virtual ParamGroup Control
        {
            get { return (ParamGroup)Component; }
        }

        /// <summary>
        /// The controls inside Content follow the group on copy and delete.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get { return Control.Content.Controls; }
        }

        /// <summary>
        /// Replaces the base lines with four lines at the inner edges of Content. With Content at
        /// Left 10, Width 200 and padding 4, the left line falls at 14 and the right line at 200 +
        /// (10 − 4) = 206; top and bottom use Top and Height the same way.
        /// </summary>
        public override IList SnapLines
        {
            get
            {
                Panel content = Control.Content;

                ArrayList snapLines = (ArrayList)base.SnapLines;
                snapLines.Clear();

                int nBottomValuePosition;
                int nRightValuePosition;

                snapLines.Add(new SnapLine(SnapLineType.Left, content.Left + content.Padding.Left));
                nRightValuePosition = content.Left - content.Padding.Right;
                snapLines.Add(new SnapLine(SnapLineType.Right, content.Width + nRightValuePosition));

                snapLines.Add(new SnapLine(SnapLineType.Top, content.Top + content.Padding.Top));
                nBottomValuePosition = content.Top - content.Padding.Bottom;
                snapLines.Add(new SnapLine(SnapLineType.Bottom, content.Height + nBottomValuePosition));

                return snapLines;
            }
        }

        /// <summary>
        /// The group itself accepts no dropped controls; Content, opened for design in Initialize,
        /// takes them instead.
        /// </summary>
        public override bool CanParent(Control xControl)
        {
            return false;
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == 513)
            {
                Point pos = Cursor.Position;
                pos = Control.PointToClient(pos);

                if (Control.IsInsideCollapseButton(pos))
                {
                    bool bCollapsed = !Control.Collapsed;

                    RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["Collapsed"]);
                    Control.Collapsed = bCollapsed;
                    RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["Collapsed"], !bCollapsed, bCollapsed);
                }
            }

            base.WndProc(ref msg);
        }

        protected override void PreFilterProperties(IDictionary xProperties)
        {
            base.PreFilterProperties(xProperties);
        }
    }
}
