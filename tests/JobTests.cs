/*
 * Runs end-to-end scenarios on the loaded example scene. They cover paging dots laid out by the
 * grid, hero unlocking by daily play streak and its reminders, the swipe shop, the drag-driven
 * grid selector, the name switcher, the tap-counted interstitial, and the hero's Joke, Gun and
 * Money actions. Tests drive the scene with scene.Frame, SendMessage and Engine.Press. They check
 * results through PlayerPrefs, static instances such as Zombie.Instance, and the objects the Scene
 * exposes. Heroes are indexed Kevin, Stuart, Bob, Purple.
 */
using System.Linq;
using CharacterShopScripts;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, each from the job's own start.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void GridLayoutCentresTheShopsPagingDots()
    {
        // The dots are read only after one frame with the shop closed and two with it open. Four
        // dots 40 apart, centred on 0, give -60, -20, 20 and 60.
        scene.Frame();
        scene.Shop.gameObject.SetActive(true);
        scene.Frame(2);
        var points = scene.Shop.PointRoot.transform;
        Assert.Equal(new[] { -60f, -20f, 20f, 60f }, Enumerable.Range(0, 4).Select(i => points.GetChild(i).localPosition.x));
    }

    [Fact]
    public void HeroUnlocksAfterADayInARow()
    {
        // Last session 20 hours ago and session start 25 hours ago count as a new day in a row.
        // That unlocks Stuart, stored as 1 under cb_caracter_Stuart, and brings OnlineDays back to
        // 0.
        SetTimes(20, 25);
        scene.Frame();
        var characters = scene.Base.Characters;
        Assert.True(characters[1].IsActive);
        Assert.Equal(1, PlayerPrefs.GetInt("cb_caracter_Stuart"));
        Assert.Equal(0, CharacterBase.OnlineDays);
        // Unlocked heroes show 0 days left, the next locked hero Bob shows his full 3, and heroes
        // behind him show -1.
        Assert.Equal(new[] { 0, 0, 3, -1 }, characters.Select(character => character.DaysLeft));
        Assert.Same(characters[2], CharacterBase.NextLockedCharacter());
        Assert.Equal("Play 3 more days to unlock Bob", characters[2].Description);
        scene.Base.Reset();
        // Reset removes the saved last-session time.
        Assert.False(PlayerPrefs.HasKey("LastSessionTime"));
    }

    [Fact]
    public void RemindersForTheFirstLockedHero()
    {
        scene.Frame();
        // Reminders target the first locked hero, Stuart, and are given in seconds. The unlock
        // message comes after one day, then "Play 1 more day" at 3, 7, 7, 8, 9, 10 and 11 days.
        const int day = 60 * 60 * 24;
        var expected = new[] { ("Hero Stuart unlocked!", day), ("Play 1 more day to unlock Stuart", 3 * day) }
            .Concat(new[] { 7, 7, 8, 9, 10, 11 }.Select(days => ("Play 1 more day to unlock Stuart", days * day)));
        Assert.Equal(expected, scene.Base.GetComponent<PushNotificationsAndroid>().scheduled);
    }

    [Fact]
    public void SwipeShopShowsTheNextHeroAndPicksOne()
    {
        // With Stuart stored as unlocked, the shop opens on Kevin, who is shown as selected, and
        // no light is on.
        PlayerPrefs.SetInt("cb_caracter_Stuart", 1);
        scene.Frame();
        var shop = scene.Shop;
        shop.gameObject.SetActive(true);
        scene.Frame(2);
        Assert.Equal("Kevin", shop.Description.text);
        Assert.True(shop.SelectedObject.activeSelf);
        Assert.False(shop.Light.activeSelf);

        // A -30 x drag moves to the next hero, and ten frames let the move finish before labels
        // are checked. Stuart is unlocked but not the selected hero, so neither the selected nor
        // the locked marker shows.
        shop.gameObject.SendMessage("OnDrag", new Vector2(-30, 0));
        scene.Frame(10);
        Assert.Equal("Stuart", shop.Description.text);
        Assert.False(shop.SelectedObject.activeSelf);
        Assert.False(shop.LockedObject.activeSelf);
        Assert.False(shop.ItemsRoot.transform.GetChild(0).gameObject.activeSelf);

        // Clicking an unlocked hero closes the shop, turns ActiveObjects off and HideObjects on,
        // and points the play button at that hero.
        shop.gameObject.SendMessage("OnClick");
        Assert.False(shop.gameObject.activeSelf);
        Assert.False(shop.ActiveObjects[0].activeSelf);
        Assert.True(shop.HideObjects[0].activeSelf);
        Assert.Same(scene.Heroes[1], scene.PlayButton.target);
    }

    [Fact]
    public void ShopChoiceMakesTheHeroThePlayedOne()
    {
        scene.Frame();
        // SelectCharacter with hero 2 retargets the play and record buttons and the static Zombie,
        // MusicController and tutorial zombie to that hero.
        scene.Shop.Selected = 2;
        scene.Shop.Reciever.SendMessage("SelectCharacter", scene.Heroes[2]);
        var hero = scene.Heroes[2];
        Assert.Same(hero, scene.PlayButton.target);
        Assert.Same(hero, scene.RecButton.eventReceiver);
        Assert.Same(hero.GetComponent<Zombie>(), Zombie.Instance);
        Assert.Same(hero.GetComponent<MusicController>(), MusicController.Instance);
        Assert.Same(Zombie.Instance, TutorialController.Instance.zombie);
    }

    [Fact]
    public void GridSelectorFollowsTheDragAndChooses()
    {
        var selector = scene.Selector;
        scene.Frame();
        Assert.Same(scene.Heroes[0], scene.PlayButton.target);
        Assert.Equal("Kevin", selector.description.text);
        Assert.True(selector.selectedButton.activeSelf);

        // A -830 drag settles at -800, which is hero 2, Bob, at 400 units per hero. Bob's lock
        // button and marker turn on, Kevin's marker turns off, and the selected button hides.
        scene.DragGrid(-830);
        Assert.Equal(-800, selector.grid.transform.localPosition.x);
        Assert.Equal("Play 3 days to open Bob", selector.description.text);
        Assert.True(selector.charactersData[2].lockButton.activeSelf);
        Assert.True(selector.markersData[2].enableMarker.activeSelf);
        Assert.False(selector.markersData[0].enableMarker.activeSelf);
        Assert.False(selector.selectedButton.activeSelf);

        // Clicking marker 1 moves the grid to -400, Stuart's slot.
        scene.Markers[1].gameObject.SendMessage("OnClick");
        scene.Frame();
        Assert.Equal(-400, selector.grid.transform.localPosition.x);
        Assert.Equal("Play 1 days to open Stuart", selector.description.text);

        // Choosing locked Stuart shows the sorry panel with his text and icon and leaves Kevin as
        // the played hero.
        selector.ChooseCharacterByIndex(1);
        Assert.True(selector.sorryPanel.activeSelf);
        Assert.Equal("Play 1 days to open Stuart", selector.sorryPanel.GetComponent<UILabel>().text);
        Assert.Equal("Stuart_ico", selector.sorryPanel.GetComponent<UISprite>().spriteName);
        Assert.Same(scene.Heroes[0], scene.PlayButton.target);
    }

    [Fact]
    public void BonusPopupAfterEnoughAnimationChanges()
    {
        scene.Frame();
        // Four actions lift animationChangeCount above 3. ShowBonusPopup then shows the next
        // locked hero, Stuart, and sets the count back to 0.
        Zombie.Instance.DoAction("Joke");
        Zombie.Instance.DoAction("Gun");
        Zombie.Instance.DoAction("Joke");
        Zombie.Instance.DoAction("Money");
        scene.Selector.ShowBonusPopup();
        var panel = scene.Selector.bonusPanel;
        Assert.True(panel.activeSelf);
        Assert.Equal("Play 1 days to open Stuart", panel.GetComponent<UILabel>().text);
        Assert.Equal("Stuart_ico", panel.GetComponent<UISprite>().spriteName);
        Assert.Equal(0, CharacterSelectorManager.animationChangeCount);
    }

    [Fact]
    public void SwitcherShowsOnlyTheNamedHero()
    {
        // A hero name shows only that hero, hides ChoseButton and retargets both buttons.
        scene.Switcher.Switch("Stuart");
        Assert.Equal(new[] { false, true, false, false }, scene.Heroes.Select(hero => hero.activeSelf));
        Assert.False(scene.Switcher.ChoseButton.activeSelf);
        Assert.Same(scene.Heroes[1], scene.PlayButton.target);
        Assert.Same(scene.Heroes[1], scene.RecButton.eventReceiver);
    }

    [Fact]
    public void EveryTwentiethTapAsksForAnInterstitial()
    {
        // The count is compared from its starting value because it is static. After tap n it must
        // have risen by n / 20 in integer division: 0 up to tap 19, 1 at tap 20 and 2 at tap 40.
        int before = Chartboost.interstitials;
        for (int tap = 1; tap <= 40; tap++)
        {
            Engine.Press();
            scene.Frame();
            Assert.Equal(before + tap / 20, Chartboost.interstitials);
        }
    }

    [Fact]
    public void HeroReactsToJokeGunAndMoney()
    {
        scene.Frame();
        var hero = Zombie.Instance;
        var music = MusicController.Instance.Source;
        // Joke sets talk and plays a clip from Jokes/; stopping the music clears talk on the
        // following frame.
        hero.DoAction("Joke");
        scene.Frame();
        Assert.True(hero.animator.GetBool("talk"));
        Assert.True(music.isPlaying);
        Assert.StartsWith("Jokes/", music.clip.name);
        music.Stop();
        scene.Frame();
        Assert.False(hero.animator.GetBool("talk"));

        // Gun stops playing music, sets gun and resets time to 0.
        music.Play();
        hero.DoAction("Gun");
        Assert.False(music.isPlaying);
        Assert.True(hero.animator.GetBool("gun"));
        Assert.Equal(0, hero.time);

        // Joke right after Money leaves talk false, and the four DoAction calls in this test give
        // a count of 4.
        hero.DoAction("Money");
        hero.DoAction("Joke");
        Assert.False(hero.animator.GetBool("talk"));
        Assert.Equal(4, CharacterSelectorManager.animationChangeCount);
    }
}
