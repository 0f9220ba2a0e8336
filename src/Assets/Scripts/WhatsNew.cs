public class WhatsNew
{
    // index of the first note the player has not seen yet (saved)
    public static int LastSeenIndex = 0;

    // update notes, oldest first; a new update adds a line at the end
    static readonly string[] Notes =
    {
        "New options in Settings: Keep Keywords (loot whose name holds one of your keywords is never auto-sold), Paged Storage, Truncate Item Names and Hide Damage.",
    };

    public static void ShowMessage()
    {
        // Once every note has been shown there is nothing to display.
        if (LastSeenIndex >= Notes.Length)
        {
            return;
        }

        string body = string.Empty;
        // Only the notes after the saved index are joined, oldest first.
        for (int i = LastSeenIndex; i < Notes.Length; i++)
        {
            body += Notes[i] + "\n\n";
        }

        TextScript.ShowText("What's New in " + PrimaryData.BalanceVersion, body.Trim());
        // This marks every note as seen. Because notes are only appended, a later note will show
        // on its own.
        LastSeenIndex = Notes.Length;
    }
}
