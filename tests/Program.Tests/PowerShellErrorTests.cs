/*
 * Opens the error dialog modally and drives it from inside its own message loop. Show sets the
 * message and, on Shown, queues the test action with BeginInvoke so it runs once the form is up.
 * ShowDialog returns after the action closes the dialog, and the check box is read before the
 * using block disposes it.
 */
using System;
using System.Windows.Forms;
using AldaLio;
using Xunit;

// The dialog opens with its message, icon and image and answers Retry, Cancel and Enter.
public class PowerShellErrorTests
{
    private static DialogResult Show(string message, Action<FrmPowerShellError> whenShown, out bool doNotShow)
    {
        using (FrmPowerShellError dialog = new FrmPowerShellError())
        {
            dialog.labelMessage.Text = message;
            bool opened = false;
            dialog.Shown += (sender, e) => dialog.BeginInvoke((Action)(() =>
            {
                // Checked here, inside the loop, because the form is hidden once ShowDialog
                // returns.
                opened = dialog.Visible && dialog.Icon != null;
                whenShown(dialog);
            }));
            DialogResult result = dialog.ShowDialog();
            Assert.True(opened);
            Assert.Equal(message, dialog.labelMessage.Text);
            doNotShow = dialog.checkBoxDoNotShow.Checked;
            return result;
        }
    }

    [Fact]
    public void RetryAndCancelAnswerAndTheCheckBoxIsReadAfterClosing()
    {
        Assert.Equal(DialogResult.Retry, Show("The script failed.", dialog =>
        {
            dialog.checkBoxDoNotShow.Checked = true;
            dialog.buttonRetry.PerformClick();
        }, out bool ticked));
        Assert.True(ticked);
        // A new dialog starts unticked, and clicking its accept button gives Cancel.
        Assert.Equal(DialogResult.Cancel, Show("Again.", dialog => dialog.AcceptButton.PerformClick(), out ticked));
        Assert.False(ticked);
    }

    [Fact]
    public void EnterCancelsBecauseTheAcceptButtonIsCancel()
    {
        Assert.Equal(DialogResult.Cancel, Show("Enter", dialog =>
        {
            // An Enter key message passed through PreProcessMessage is handled as a press of the
            // accept button.
            Message key = Message.Create(dialog.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            dialog.PreProcessMessage(ref key);
        }, out _));
    }
}
