/*
 * Extends the designer's collection editor so that edits made in its dialog are announced through
 * the static SetChanged event. CreateCollectionForm builds the standard form and hooks its
 * closing, its property grid and its first two buttons. Each of these hooks raises SetChanged with
 * this editor as the sender.
 */
#region Using

using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;

#endregion

public class RxCollEditor : CollectionEditor
{
	protected bool modified = false;

	#region Events

	/// <summary>
	/// Static, so one subscription gets notifications from every instance of this editor.
	/// </summary>
	public static event ChangedHandler SetChanged;
	public delegate void ChangedHandler(object sender, EventArgs e);
	
	#endregion
	
	#region Constructor
	
	public RxCollEditor(Type type) : base(type)
	{
	}
	
	#endregion
	
	#region Overrides
	
	protected override CollectionEditor.CollectionForm CreateCollectionForm()
	{
		CollectionEditor.CollectionForm collectionForm = base.CreateCollectionForm();

		collectionForm.FormClosed += new FormClosedEventHandler(formClosed);
		
		// The controls are found by their index in the layout panels, not by name.
		TableLayoutPanel tlp = collectionForm.Controls[0] as TableLayoutPanel;

		if (tlp != null)
		{
			PropertyGrid propertyGrid = tlp.Controls[5] as PropertyGrid;
			propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

			TableLayoutPanel tlpButtons = tlp.Controls[1] as TableLayoutPanel;

			// Both buttons get the same handler, so a click raises SetChanged and closing the form
			// raises it again through formClosed.
			if (tlpButtons != null && tlpButtons.Controls.Count > 1)
			{
				Button btnOk = tlpButtons.Controls[0] as Button;

				if (btnOk != null)
					btnOk.Click += new EventHandler(formControl);
				
				Button btnCancel = tlpButtons.Controls[1] as Button;

				if (btnCancel != null)
					btnCancel.Click += new EventHandler(formControl);
				
			}
		}

		return collectionForm;
	}
	
	// Here we're notified that a property in the collection editor was changed
	// We want to tell the designer that we've changed the collection
	protected void propertyGrid_PropertyValueChanged(object sender,
					PropertyValueChangedEventArgs e)
	{
		this.modified = true;

				if (SetChanged != null)
						SetChanged(this, new EventArgs());
		
	}

	protected void formClosed(object sender, FormClosedEventArgs e)
	{
		if (SetChanged != null)
			SetChanged(this, new EventArgs());
	}

	protected void formControl(object sender, EventArgs e)
	{
		if (SetChanged != null)
			SetChanged(this, new EventArgs());
	}
	#endregion
}
