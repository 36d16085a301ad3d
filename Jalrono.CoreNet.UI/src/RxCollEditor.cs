using Jalrono.CoreNet.Properties;
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
namespace Jalrono.CoreNet.UI
{
	/// <summary>
	/// This class is a special type of CollectionEditor that allows us to easily 
	/// keep track of our Collection data if it is modified
	/// </summary>
	public class RxCollEditor:CollectionEditor
	{
		/// <summary>
		/// our delegate type
		/// </summary>
		public delegate void ChangedHandler(object sender, EventArgs e);
		/// <summary>
		/// our event
		/// </summary>
		public static event ChangedHandler SetChanged;
		/// <summary>
		/// variable for keeping track of changes.  you can't raise an exception
		/// from within a type editor
		/// </summary>
		protected bool modified;
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="type"></param>
		public RxCollEditor(Type type):base(type){}
		/// <summary>
		/// raises the SetChanged event
		/// </summary>
		protected static void raise_SetChanged(object sender, EventArgs e)
		{
			ChangedHandler handler = SetChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}
		/// <summary>
		/// this function creates the form the editor will use to display and
		/// modify the collection. We can use this to put any 
		/// event handlers we need on the form this function returns
		/// </summary>
		/// <returns>CollectionForm</returns>
		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm _CollectionForm = base.CreateCollectionForm();
			_CollectionForm.FormClosed +=new FormClosedEventHandler(formClosed);
			// this code is used to gain access to the TableLayoutPanel that encloses the propertyGrid
			// unfortunately, we can't just add an event just to the propertyGrid.  we have to reach in
			// and get a reference to it.
			TableLayoutPanel tpm = _CollectionForm.Controls[0] as TableLayoutPanel;
			if (tpm!=null)
			{
				((PropertyGrid) tpm.Controls[5]).PropertyValueChanged+=new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
				// here i've drilled down to the TableLayoutPanel that contains the 
				// Cancel and Ok buttons
				TableLayoutPanel bp = (TableLayoutPanel)tpm.Controls[1];
				if (bp!=null && bp.Controls.Count>1)
				{
					Button b1 = (Button)bp.Controls[0];
					if (b1!=null)
					{ 
						b1.Click += new EventHandler(formControl);
					}

					Button b2 = (Button)bp.Controls[1];
					if (b2!=null)
					{
						b2.Click +=new EventHandler(formControl);
					}
				}
			}

			return _CollectionForm;
		}

		protected void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			modified = true;
			// raise our event
			RxCollEditor.raise_SetChanged(this,new EventArgs());
		}

		protected void formClosed(object sender, FormClosedEventArgs e)
		{
			// raise our event
			RxCollEditor.raise_SetChanged(this,new EventArgs());
		}

		protected void formControl(object sender, EventArgs e)
		{
			RxCollEditor.raise_SetChanged(this,new EventArgs());
		}
	}
}
