using Xunit;

public class StartTests
{
    // the start as player/ joins it: the title, then Play loads the town, which starts a new game
    [Fact]
    public void TitleThenPlayStartsANewGameInTheTown()
    {
        Game.Run(() =>
        {
            string title = Game.Do("show");
            Assert.Contains("Canvas/VersionText: Game v", title);
            Assert.Contains("Canvas/BalanceVersionText: Balance ", title);

            string town = Game.Do("send Canvas ClickPlay", "show");
            // Scene 1 is the town, and a new game starts with 500 gold.
            Assert.Equal(1, UnityEngine.Engine.Scene);
            Assert.Contains("Gold/Text: 500", town);
            Assert.Equal(500, PrimaryData._gold.toDouble());
        });
    }
}
