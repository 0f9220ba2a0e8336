/*
 * Replays the story screen that follows a Time Warp: which alternate timeline it offers, how gem
 * and ad refreshes reroll the offer, when the seasonal option appears, and how the chosen timeline
 * then governs the town. SavedRun runs as the first start and saves. Each later action starts
 * again from that save. TimeWarp opens the Temple, confirms a warp and returns the resulting
 * screen text. Gems, AlternateTimeline fields and the clock are set directly to fix each case.
 */
using System;
using UnityEngine;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// Path of the post-warp story screen; button and text paths are appended to it.
    /// </summary>
    const string Story = "Canvas/StoryPrefab(Clone)";

    // a save from an earlier run: past the tutorials, one Time Warp done, Time Mana pending, 12 gems,
    // the next timelines rolled: Zombie Land, then Magi, then Full Moon
    static void SavedRun()
    {
        Game.Do("send Canvas ClickPlay");
        StoryScript.SetFirstTutorialsTrue();
        StoryScript.TutorialsShown[4] = StoryScript.IntroStoryShown = true;
        PrimaryData.timesRebirthed = 1;
        PrimaryData._timeManaWaiting = new IdleNumber(60);
        PrimaryData._gems = new IdleNumber(12);
        // Three rolled timelines, in the order the offer moves through them: the warp shows the
        // first, and each refresh shows the next. The B values of -1 leave no second timeline.
        AlternateTimeline.nextTimelineA = 3;
        AlternateTimeline.nextTimelineA2 = 9;
        AlternateTimeline.nextTimelineA3 = 16;
        AlternateTimeline.nextTimelineB = AlternateTimeline.nextTimelineB2 = AlternateTimeline.nextTimelineB3 = -1;
        // Saving here is what lets the next action in Game.Run start from this state.
        new SaveData().Save();
    }

    /// <summary>
    /// Clicks through the Temple, Time Warp and the confirm popup, then returns the shown screen so
    /// callers can read the offered timeline.
    /// </summary>
    static string TimeWarp() { return Game.Do("send Canvas ClickBuilding RebirthPrefab", "send Canvas/RebirthPrefab(Clone) ClickTimeWarp", "send Canvas/RebirthConfirmPrefab(Clone) ClickYes", "show"); }

    [Fact]
    public void BossStoryThenTimelineRefreshedChosenAndObeyed()
    {
        Game.Run(new Action[] { SavedRun, () =>
        {
            // With one boss beaten, Play opens the boss story before the town.
            TownScript.BossNumBeaten = 1;
            string boss = Game.Do("send Canvas ClickPlay", "show", "send Canvas/NewStoryPrefab(Clone) ClickNext", "show");
            Assert.Contains("Canvas/NewStoryPrefab(Clone)/TextFrameRight/Text: I KNEW that the one-eyed giant", boss);
            Assert.Contains("Canvas/NewStoryPrefab(Clone)/TextFrameLeft/Text: ...  You may just be right.", boss);
            // Three more Next clicks end the story; the wait lets the screen close before the
            // check that its object is gone.
            Game.Do("send Canvas/NewStoryPrefab(Clone) ClickNext", "send Canvas/NewStoryPrefab(Clone) ClickNext", "send Canvas/NewStoryPrefab(Clone) ClickNext", "wait 2");
            Assert.Null(GameObject.Find("NewStoryPrefab(Clone)"));
            Assert.True(StoryScript.Boss1StoryShown);

            Assert.Contains(Story + "/ButtonAlternateOption/Text: Alternate Timeline\\n\\n* Zombie Land", TimeWarp());
            // A gem refresh costs 5 (12 − 5 = 7) and moves the offer from Zombie Land to Magi.
            Assert.Contains(Story + "/ButtonAlternateOption/Text: Alternate Timeline\\n\\n* Magi", Game.Do("send " + Story + " ClickGemRefresh", "send Canvas/GemConfirmPrefab(Clone) ClickYes", "show"));
            Assert.Equal(7, PrimaryData._gems.toDouble());
            // An ad refresh spends no gems and moves the offer to the third roll, Full Moon.
            Assert.Contains(Story + "/ButtonAlternateOption/Text: Alternate Timeline\\n\\n* Full Moon", Game.Do("send " + Story + " ClickAdRefresh", "show"));

            // Choosing the offer makes the third roll (16) current; in that timeline the weapon
            // shop answers "Shop is closed." and opens no shop panel.
            string town = Game.Do("send " + Story + " ClickAlternateTimeline", "wait 2", "send Canvas ClickBuilding WeaponShop", "show");
            Assert.Equal((16, -1), (AlternateTimeline.currentTimelineA, AlternateTimeline.currentTimelineB));
            Assert.Contains("Canvas/TimelineButton/TextTimelines: Full Moon", town);
            Assert.Contains("Shop is closed.", town);
            Assert.Null(GameObject.Find("ShopPrefab(Clone)"));
        } });
    }

    // a gem refresh is refused with under 5 gems; at most 5 refreshes are offered; the normal timeline leaves none set
    [Fact]
    public void RefreshLimitsAndTheNormalTimeline()
    {
        Game.Run(new Action[] { SavedRun, () =>
        {
            Game.Do("send Canvas ClickPlay");
            PrimaryData._gems = new IdleNumber(4);
            TimeWarp();
            Assert.Contains("Not enough gems!", Game.Do("send " + Story + " ClickGemRefresh", "send Canvas/GemConfirmPrefab(Clone) ClickYes", "show"));
            // The refused refresh leaves both the 4 gems and the current offer (3, Zombie Land)
            // unchanged.
            Assert.Equal((4d, 3), (PrimaryData._gems.toDouble(), AlternateTimeline.currentTimelineA));

            // 25 gems pay for exactly five refreshes at 5 each.
            PrimaryData._gems = new IdleNumber(25);
            for (int i = 0; i < 5; i++)
            {
                Assert.True(Engine.At(Story + "/RefreshGem").activeSelf && Engine.At(Story + "/RefreshAd").activeSelf);
                Game.Do("wait 1.1", "send " + Story + " ClickGemRefresh", "send Canvas/GemConfirmPrefab(Clone) ClickYes");
            }
            // After the fifth refresh both buttons are hidden, even though the ad refresh was
            // never used.
            Assert.False(Engine.At(Story + "/RefreshGem").activeSelf || Engine.At(Story + "/RefreshAd").activeSelf);
            Assert.Equal(0, PrimaryData._gems.toDouble());

            // Taking the normal timeline clears timelineA and both current IDs, still rolls a next
            // timeline, and leaves no timeline label in town.
            string town = Game.Do("send " + Story + " ClickNormal", "wait 2", "show");
            Assert.Null(AlternateTimeline.timelineA);
            Assert.Equal((-1, -1), (AlternateTimeline.currentTimelineA, AlternateTimeline.currentTimelineB));
            Assert.True(AlternateTimeline.nextTimelineA > 0);
            Assert.DoesNotContain("TimelineButton/TextTimelines", town);
        } });
    }

    // the seasonal timeline is offered in its season only (the Winter one from late November through December)
    [Fact]
    public void SeasonalTimelineInSeasonOnly()
    {
        Game.Run(new Action[] { SavedRun, () =>
        {
            // Clock.At fixes the date the game sees; 10 December falls inside the Winter season.
            Clock.At(new DateTime(2026, 12, 10));
            Game.Do("send Canvas ClickPlay");
            Assert.Contains(Story + "/ButtonAlternateOption2/Text: Seasonal Timeline\\n\\n* Winter Wonderland", TimeWarp());
            string town = Game.Do("send " + Story + " ClickAlternateTimeline2", "wait 2", "show");
            // Seasonal timelines carry their own IDs; Winter Wonderland is 1001.
            Assert.Equal(1001, AlternateTimeline.timelineA.timelineID);
            Assert.Contains("Canvas/TimelineButton/TextTimelines: Winter", town);
        }, () =>
        {
            Clock.At(new DateTime(2026, 6, 10));
            Game.Do("send Canvas ClickPlay");
            // The earlier warp emptied pending Time Mana, so 60 is set again to allow another
            // warp.
            PrimaryData._timeManaWaiting = new IdleNumber(60);
            Assert.DoesNotContain("ButtonAlternateOption2", TimeWarp());
            // Clicking the seasonal button out of season is refused and sets no timeline.
            Assert.Contains("Timeline is no longer available!", Game.Do("send " + Story + " ClickAlternateTimeline2", "show"));
            Assert.Null(AlternateTimeline.timelineA);
        } });
    }
}
