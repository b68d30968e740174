/*
 * Checks the narrower rules behind the scenarios. These cover how the gap since the last session
 * restarts the streak, and how unlocking stops after one hero a pass unless the next needs zero
 * days. They also cover CharacterData's texts at each DaysLeft value, the shop's wrapping and
 * gated swipes, refusal of locked heroes, the selector's clamping and messages, the bonus popup
 * threshold, and the switcher's special and unknown names. Every class derives from SceneTest, so
 * each test gets a freshly loaded scene.
 */
using System.Linq;
using CharacterShopScripts;
using UnityEngine;
using Xunit;

public class CharacterBaseTests : SceneTest
{
    /// <summary>
    /// Both cases put the session start 50 hours ago. A 47-hour gap keeps the streak, with
    /// OnlineDays 2 and Bob 1 day left, while 48 hours restarts it, with 0 days and Bob back to 3.
    /// </summary>
    [Theory]
    [InlineData(47, 2, 1)]
    [InlineData(48, 0, 3)]
    public void AGapOfTwoDaysRestartsTheStreak(int gapHours, int onlineDays, int bobDaysLeft)
    {
        PlayerPrefs.SetInt("cb_caracter_Stuart", 1);
        SetTimes(gapHours, 50);
        scene.Frame();
        Assert.Equal(onlineDays, CharacterBase.OnlineDays);
        Assert.Equal(bobDaysLeft, scene.Base.Characters[2].DaysLeft);
    }

    [Fact]
    public void AfterAnUnlockOnlyAZeroDayHeroUnlocksInTheSamePass()
    {
        // Under prefix p_, Stuart unlocks on the new day and Bob, needing 0 days but stored as 0,
        // unlocks in the same pass. Purple then gets its full 7, and nothing is written under cb_.
        SetTimes(20, 25);
        scene.Base.SaveDataPrefix = "p_";
        scene.Base.Characters[2].DaysToUnlock = 0;
        PlayerPrefs.SetInt("p_caracter_Bob", 0);
        scene.Frame();
        Assert.Equal(new[] { 0, 0, 0, 7 }, scene.Base.Characters.Select(character => character.DaysLeft));
        Assert.Equal(1, PlayerPrefs.GetInt("p_caracter_Bob"));
        Assert.False(PlayerPrefs.HasKey("cb_caracter_Stuart"));
    }

    [Theory]
    [InlineData(-1, "Please, unlock previous heroes first", "")]
    [InlineData(0, "Bob", null)]
    [InlineData(1, "Play one more day to unlock Bob", "Hero Bob unlocked!")]
    [InlineData(3, "Play 3 more days to unlock Bob", "Play 2 more days to unlock Bob")]
    public void DescriptionTexts(int daysLeft, string description, string tomorrow)
    {
        // -1 gives the previous-heroes text, 0 the bare name, 1 the word "one" and 3 the number.
        // Tomorrow's text at 1 is the unlock message, at 3 it counts down to 2, and at -1 it is
        // empty. DescriptionZero uses DaysToUnlock 3 in all four cases.
        var bob = new CharacterData { Name = "Bob", DaysToUnlock = 3, DaysLeft = daysLeft };
        Assert.Equal(description, bob.Description);
        if (tomorrow != null)
            Assert.Equal(tomorrow, bob.TomorrowDescription);
        Assert.Equal("Play 3 more days to unlock Bob", bob.DescriptionZero);
    }

    [Fact]
    public void AZeroDayHeroCountsAsUnlockedUntilAValueIsStored()
    {
        // Kevin is built without DaysToUnlock and nothing is stored, so he reads as unlocked until
        // IsActive is set to false.
        var kevin = new CharacterData { Name = "Kevin", Prefix = "cb_" };
        Assert.True(kevin.IsActive);
        kevin.IsActive = false;
        Assert.False(kevin.IsActive);
    }

    [Fact]
    public void WithAllUnlockedNoNextHeroAndFiveInvitations()
    {
        // With every hero unlocked there is no next locked hero, and the reminders become five
        // invitations at 0 to 4 days.
        foreach (var name in Scene.Names)
            PlayerPrefs.SetInt("cb_caracter_" + name, 1);
        scene.Frame();
        Assert.Null(CharacterBase.NextLockedCharacter());
        var scheduled = scene.Base.GetComponent<PushNotificationsAndroid>().scheduled;
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }.Select(days => days * 60 * 60 * 24), scheduled.Select(reminder => reminder.seconds));
        Assert.All(scheduled, reminder => Assert.Matches("^Come and play with (Kevin|Stuart|Bob|Purple)!$", reminder.message));
    }
}

public class CharacterShopTests : SceneTest
{
    /// <summary>
    /// Opens the shop the same way the scenario tests do: one frame, activate, then two frames.
    /// </summary>
    CharacterShop Open()
    {
        scene.Frame();
        scene.Shop.gameObject.SetActive(true);
        scene.Frame(2);
        return scene.Shop;
    }

    [Fact]
    public void SwipesWrapAndWaitForTheWalkingHero()
    {
        var shop = Open();
        // The +30 drag wraps from Kevin back to Purple, and the -30 sent before any frame is
        // ignored while that move runs. The next -30 wraps forward to Kevin, while -25 leaves
        // Kevin in place.
        shop.gameObject.SendMessage("OnDrag", new Vector2(30, 0));
        shop.gameObject.SendMessage("OnDrag", new Vector2(-30, 0));
        scene.Frame(10);
        Assert.Equal("Please, unlock previous heroes first", shop.Description.text);
        Assert.True(shop.LockedObject.activeSelf);
        shop.gameObject.SendMessage("OnDrag", new Vector2(-30, 0));
        scene.Frame(10);
        Assert.Equal("Kevin", shop.Description.text);
        shop.gameObject.SendMessage("OnDrag", new Vector2(-25, 0));
        scene.Frame(10);
        Assert.Equal("Kevin", shop.Description.text);
    }

    [Fact]
    public void ALockedHeroIsNotPickedAndACloseSendsTheChosenOne()
    {
        var shop = Open();
        // Clicking locked Stuart keeps the shop open and Selected at 0, so OnClose still sends
        // Kevin to the play button.
        shop.gameObject.SendMessage("OnDrag", new Vector2(-30, 0));
        scene.Frame(10);
        shop.gameObject.SendMessage("OnClick");
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(0, shop.Selected);
        scene.PlayButton.target = null;
        shop.OnClose();
        Assert.Same(scene.Heroes[0], scene.PlayButton.target);
    }
}

public class SelectorTests : SceneTest
{
    [Fact]
    public void TheIndexIsClampedToTheHeroesAndOutOfRangeIgnored()
    {
        // Drags past either end clamp to 0 and -1200, Purple's slot. Index 4 and index -1 are
        // ignored, leaving the grid, the sorry panel and the play target unchanged.
        var selector = scene.Selector;
        scene.Frame();
        scene.DragGrid(300);
        Assert.Equal(0, selector.grid.transform.localPosition.x);
        Assert.Equal("Kevin", selector.description.text);
        scene.DragGrid(-2000);
        Assert.Equal(-1200, selector.grid.transform.localPosition.x);
        Assert.Equal("Play 7 days to open Purple", selector.description.text);
        selector.SelectCharacterByIndex(4);
        selector.ChooseCharacterByIndex(-1);
        scene.Frame();
        Assert.Equal(-1200, selector.grid.transform.localPosition.x);
        Assert.False(selector.sorryPanel.activeSelf);
        Assert.Same(scene.Heroes[0], scene.PlayButton.target);
    }

    [Fact]
    public void ChoosingALockedHeroSaysWhy()
    {
        // With Kevin needing a day, even the first hero is locked. The sorry panel shows with
        // empty text and no play target, and choosing Bob explains that earlier heroes come first.
        scene.Base.Characters[0].DaysToUnlock = 1;
        scene.Frame();
        var label = scene.Selector.sorryPanel.GetComponent<UILabel>();
        Assert.True(scene.Selector.sorryPanel.activeSelf);
        Assert.Equal("", label.text);
        Assert.Null(scene.PlayButton.target);
        scene.Selector.ChooseCharacterByIndex(2);
        Assert.Equal("Please, unlock previous heroes first", label.text);
    }

    [Fact]
    public void NoPopupAtACountEqualToShowCount()
    {
        scene.Frame();
        // A count equal to 3 shows no popup and keeps the count, so the popup needs more than 3.
        CharacterSelectorManager.animationChangeCount = 3;
        scene.Selector.ShowBonusPopup();
        Assert.False(scene.Selector.bonusPanel.activeSelf);
        Assert.Equal(3, CharacterSelectorManager.animationChangeCount);
    }
}

public class SwitcherAndStateTests : SceneTest
{
    [Fact]
    public void SwitcherAllAndAnUnknownName()
    {
        // "All" shows only the first hero plus ChoseButton. An unknown name hides every hero and
        // the button, and the play target stays Kevin.
        scene.Switcher.Switch("All");
        Assert.Equal(new[] { true, false, false, false }, scene.Heroes.Select(hero => hero.activeSelf));
        Assert.True(scene.Switcher.ChoseButton.activeSelf);
        scene.Switcher.Switch("Nobody");
        Assert.All(scene.Heroes, hero => Assert.False(hero.activeSelf));
        Assert.False(scene.Switcher.ChoseButton.activeSelf);
        Assert.Same(scene.Heroes[0], scene.PlayButton.target);
    }

    [Fact]
    public void ATapEndsAJoke()
    {
        scene.Frame();
        // After one DoAction the count reaches 2, so the tap that ends the joke counts as a second
        // change.
        Zombie.Instance.DoAction("Joke");
        Engine.Press();
        scene.Frame();
        Assert.False(Zombie.Instance.animator.GetBool("talk"));
        Assert.False(MusicController.Instance.Source.isPlaying);
        Assert.Equal(2, CharacterSelectorManager.animationChangeCount);
    }
}
