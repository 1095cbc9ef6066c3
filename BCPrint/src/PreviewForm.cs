using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace BCPrint
{
	/// <summary>
	/// Shows the chosen test, or two tests side by side, and saves their report as a one-page PDF.
	/// Its resources also hold the labels that Renderer draws.
	/// </summary>
	public partial class PreviewForm : DevExpress.XtraEditors.XtraForm
	{
		private readonly ArrayList m_test1;
		private readonly ArrayList m_test2;

		private ComponentResourceManager resources = new ComponentResourceManager(typeof(PreviewForm));

		/// <param name="test2">The second test, or null for a report of one test.</param>
		public PreviewForm(ArrayList test1, ArrayList test2)
		{
			InitializeComponent();
			m_test1 = test1;
			m_test2 = test2;
			Text = resources.GetString("title.Text");
			btnSave.Text = resources.GetString("btnSave.Text");
			btnClose.Text = resources.GetString("btnClose.Text");
			txtTests.Text = string.Join(Environment.NewLine, m_test1.ToArray());
			if (m_test2 != null)
				txtTests.Text += Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, m_test2.ToArray());
		}

		/// <summary>Draws the report on one page and saves it as a PDF file.</summary>
		public void SavePdf(string fileName)
		{
			var document = new PdfDocument();
			using (var gfx = XGraphics.FromPdfPage(document.AddPage()))
			{
				var renderer = new Renderer(m_test1, m_test2);
				if (m_test2 == null)
					renderer.Render(gfx);
				else
					renderer.Render2(gfx);
			}
			document.Save(fileName);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			using (var dialog = new SaveFileDialog { Filter = resources.GetString("pdfFilter.Text"), FileName = m_test1[0] + ".pdf" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				SavePdf(dialog.FileName);
				MessageBox.Show(this, resources.GetString("saved.Message").Replace("{file}", dialog.FileName), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
