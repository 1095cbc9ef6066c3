/*
 * Tests frmProgress on its own, shown without an owner. ReadResult takes the running count and the
 * total as a string. With a total, it sets the bar's maximum and the "n of total" label; without
 * one, it only counts. Clicking Cancel raises CancelOperation and hides the form.
 */
using DevExpress.XtraEditors;
using Xunit;

namespace BCPrint.Tests
{
    public class ProgressTests
    {
        [Fact]
        public void ReadResult_CountsAgainstAKnownTotal_AndFinishes()
        {
            using (var progress = new frmProgress(null))
            {
                progress.Show();
                var label = Ui.Get<LabelControl>(progress, "lblResults");
                var bar = Ui.Get<ProgressBarControl>(progress, "progressBar1");

                // A total of "3" becomes the bar's maximum, and each count becomes the bar's
                // value.
                progress.ReadResult(1, "3");
                progress.ReadResult(2, "3");
                Assert.Equal("Results found: 2 of 3", label.Text);
                Assert.Equal(3, bar.Properties.Maximum);
                Assert.Equal(2, bar.EditValue);

                // When the count reaches the total, the label changes to "Finishing...".
                progress.ReadResult(3, "3");
                Assert.Equal("Finishing...", label.Text);
            }
        }

        [Fact]
        public void ReadResult_WithAnUnknownTotal_CountsOnly()
        {
            using (var progress = new frmProgress(null))
            {
                progress.Show();
                // A null total drops "of" from the label and leaves the maximum at 99.
                progress.ReadResult(5, null);
                Assert.Equal("Results found: 5", Ui.Get<LabelControl>(progress, "lblResults").Text);
                Assert.Equal(99, Ui.Get<ProgressBarControl>(progress, "progressBar1").Properties.Maximum);
            }
        }

        [Fact]
        public void Cancel_RaisesCancelOperation_AndHides()
        {
            using (var progress = new frmProgress(null))
            {
                var cancelled = false;
                progress.CancelOperation += s => cancelled = true;
                progress.Show();
                Ui.Get<SimpleButton>(progress, "btnCancel").PerformClick();
                Assert.True(cancelled);
                Assert.False(progress.Visible);
            }
        }
    }
}
