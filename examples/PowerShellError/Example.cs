using System;
using System.Windows.Forms;
using AldaLio;

// Shows the PowerShell error dialog with the message given on the command line, then prints the
// button that closed it and whether "Do not show this message again" was ticked.
internal static class Example
{
    [STAThread]
    private static void Main(string[] args)
    {
        using (FrmPowerShellError dialog = new FrmPowerShellError())
        {
            dialog.labelMessage.Text = string.Join(" ", args);
            DialogResult result = dialog.ShowDialog();
            Console.WriteLine("{0}, do not show again: {1}", result, dialog.checkBoxDoNotShow.Checked);
        }
    }
}
