/*
 * One entry of RxComboBoxEx: the header line, the description line beneath it and the index of
 * its icon in the combo box's ItemImages.
 */
namespace RxNET.GUI
{
	public class RxComboBoxExItem
	{
		public RxComboBoxExItem(string sHeaderText, string sDescriptionText, int iImageIndex)
		{
			HeaderText = sHeaderText;
			DescriptionText = sDescriptionText;
			ImageIndex = iImageIndex;
		}

		public string HeaderText { get; set; }

		public string DescriptionText { get; set; }

		public int ImageIndex { get; set; }

		public override string ToString()
		{
			return HeaderText;
		}
	}
}
