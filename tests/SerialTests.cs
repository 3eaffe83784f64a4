/*
 * Drives the serial-code dialog from the title's option panel: once against the default test
 * server, which refuses the code, and once with no server at all.
 */
using Xunit;
using Key = DSSLocalize.LocalizeKey;

public class SerialTests
{
    [Fact]
    public void ASerialCodeGoesToTheServerWhichRefusesItAndTheDialogOKClosesIt()
    {
        using (var w = new World())
        {
            // Sending with the input still empty and waiting a second brings up no dialog.
            w.Do("click OptionButton", "click SerialButton", "click SerialSendButton", "wait 1");
            Assert.DoesNotContain("SerialDialogText", w.Screen());
            w.Do("type SerialInput ABC123", "click SerialSendButton", "wait 1");
            // The dialog text must equal the localized SERIAL_NG word, so the check holds whatever
            // the current language is.
            Assert.Contains("SerialDialogText: \"" + LocalizeMgr.Instance.GetWord(Key.SERIAL_NG) + "\"", w.Screen());
            w.Do("click SerialDialogOKButton");
            Assert.DoesNotContain("SerialDialogText", w.Screen());
        }
    }

    [Fact]
    public void WithNoServerASerialCodeShowsTheCannotConnectDialog()
    {
        // With a null server folder the request cannot connect, and the dialog is checked with no
        // wait after the send.
        using (var w = new World(null))
        {
            w.Do("click OptionButton", "click SerialButton", "type SerialInput ABC123", "click SerialSendButton");
            Assert.Contains("SerialDialogText: \"" + LocalizeMgr.Instance.GetWord(Key.SERIAL_NOT_CONNECT) + "\"", w.Screen());
        }
    }
}
