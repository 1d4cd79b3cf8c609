/*
 * Lists the document categories returned by the config data and preselects the one whose text
 * equals the doc type passed in. The OK and Cancel buttons only set DialogResult. The caller then
 * reads SelectedDocType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace gTools
{
	using System.Collections.Generic;

	public partial class CProduct_Manuals_Assignment_DocType_Edit : Form
	{
		List<CDocCategory> DocTypes = new List<CDocCategory>();
		private CConfigData ConfigData;
		string OrignalDocType = "";
		public CProduct_Manuals_Assignment_DocType_Edit(CConfigData c, String o)
		{
			ConfigData = c;
			OrignalDocType = o;

			InitializeComponent();

			LoadDocTypes();
		}

		private void LoadDocTypes()
		{
			ConfigData.GetSupprtedDocTypes(DocTypes);

			lb_DocTypes.Items.Clear();
			foreach (CDocCategory dp in DocTypes)
			{
				lb_DocTypes.Items.Add(dp);
				// If several categories match, the last match stays selected.
				if (dp.ToString() == OrignalDocType)
				{
					lb_DocTypes.SelectedIndex = lb_DocTypes.Items.Count - 1;
				}
			}

		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		public String SelectedDocType
		{
			get
			{
				// With nothing selected, SelectedItem is null and ToString throws.
				CDocCategory d = (CDocCategory)lb_DocTypes.SelectedItem;
				return d.ToString();
			}
		}
	}
}
