/*
 * Checks the licence, shows the trial notice modally when it is not valid, and runs the viewer,
 * passing true only for a valid licence that is not a demo.
 */
using System;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(CreateMainForm());
    }

    internal static OutlookViewerForm CreateMainForm()
    {
        TLLInterface licensing = new TLLInterface(ImageResources.GetBinary(), LocalizedStrings.GetString(5668753));
        bool licensed = licensing.IsLicenseValid();
        if (!licensed)
            new TrialNoticeForm().ShowDialog();
        // && stops on an invalid licence, so MyLicense is then never read.
        return new OutlookViewerForm(licensed && !licensing.MyLicense.IsDemo);
    }
}
