using System.Windows.Forms;
using Xunit;

public class LicenceTests
{
    [Fact]
    public void UnlicensedStartShowsTrialNoticeThenMainWindow()
    {
        OutlookViewerForm main = null;
        Dialogs.Answer(() => main = Program.CreateMainForm(), form =>
        {
            if (form is TrialNoticeForm)
                ((TrialNoticeForm)form).TrialButton.PerformClick();
        });
        Assert.Equal("5667247", main.Text);
    }

    [Fact]
    public void TrialNoticeRefusesKeyAndTellsEmptyKey()
    {
        TrialNoticeForm notice = new TrialNoticeForm();
        Assert.Equal(new[] { "Please enter your licence key." }, Dialogs.Answer(() => Dialogs.Click(notice, "ActivateButton_Click")));
        notice.KeyTextBox.Text = "AAAA-BBBB";
        string shown = Assert.Single(Dialogs.Answer(() => Dialogs.Click(notice, "ActivateButton_Click")));
        Assert.StartsWith("5660764Refused", shown);
    }
}
