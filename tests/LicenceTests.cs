/*
 * Exercises licence handling without a stored licence: starting the app, submitting empty and
 * wrong keys on the trial notice, sending an activation code through the activation dialog, and
 * reading the licence status label. Each test drives handlers by name through Dialogs and asserts
 * on the strings that Dialogs.Answer returns.
 */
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
            // The callback is given each form opened while CreateMainForm runs. Clicking the trial
            // button on the notice lets creation finish, so main is set for the title check.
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

    [Fact]
    public void ActivationDialogSendsCodeWithOwnersSerialAndIsRefused()
    {
        // The dialog's code is checked together with the owner's serialTextBox, so the owner must
        // be an ActivationForm whose serial is set before the click.
        ActivationDialog dialog = new ActivationDialog { Owner = new ActivationForm() };
        ((ActivationForm)dialog.Owner).serialTextBox.Text = "AAAA-BBBB";
        dialog.codeTextBox.Text = "1234";
        string shown = Assert.Single(Dialogs.Answer(() => Dialogs.Click(dialog, "OkButton_Click")));
        Assert.StartsWith("5660764Refused", shown);
        Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
    }

    [Fact]
    public void LicenseInfoShowsUnlicensedStatus()
    {
        Assert.Equal("5668799", Dialogs.Get<Label>(new LicenseInfoForm(), "licenseStatusLabel").Text);
    }
}
