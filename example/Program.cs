// The start: Unity's part for the game's scripts, in a console. It loads the scene, runs frames,
// gives the input a player would and prints what the player would see change.
using System;
using System.Linq;
using UnityEngine;

var scene = new Scene();
var shop = scene.Shop;
var selector = scene.Selector;
// The first frame sends Start to every active component before anything is read.
scene.Frame();
Show("Heroes", string.Join("; ", scene.Base.Characters.Select(character => character.Description)));
Show("Played hero", scene.PlayButton.target.name);

Show("Player", "opens the shop");
// SetActive sends Awake and OnEnable to the shop's scripts; the three frames then give them Start
// and Update.
shop.gameObject.SetActive(true);
scene.Frame(3);
ShowShop();
Show("Player", "swipes left");
// SendMessage passes the vector to OnDrag on each script of the shop object; a negative x is a
// drag to the left.
shop.gameObject.SendMessage("OnDrag", new Vector2(-40, 0));
// Ten frames walk an item from x 5 to -5 at one unit per frame.
scene.Frame(10);
ShowShop();
Show("Player", "swipes right and taps the hero");
shop.gameObject.SendMessage("OnDrag", new Vector2(40, 0));
scene.Frame(10);
ShowShop();
shop.gameObject.SendMessage("OnClick");
Show("Shop open", shop.gameObject.activeSelf);
Show("Played hero", scene.PlayButton.target.name);

Show("Player", "drags the selector's grid to x -830 and lets go");
// DragGrid presses, moves the grid between frames and releases, each step in its own frame.
scene.DragGrid(-830);
ShowSelector();
Show("Player", "clicks the second marker");
scene.Markers[1].gameObject.SendMessage("OnClick");
scene.Frame(2);
ShowSelector();
Show("Player", "chooses Bob");
selector.ChooseCharacterByIndex(2);
// Scene.Panel put the label and the sprite on the panel object itself.
Show("Sorry panel", selector.sorryPanel.GetComponent<UILabel>().text + " [" + selector.sorryPanel.GetComponent<UISprite>().spriteName + "]");
Show("Player", "chooses Kevin");
selector.ChooseCharacterByIndex(0);
Show("Played hero", scene.PlayButton.target.name);

var hero = Zombie.Instance;
Show("Player", "asks for a joke");
hero.DoAction("Joke");
scene.Frame();
Show("Talking", hero.animator.GetBool("talk") + ", clip " + MusicController.Instance.Source.clip.name);
Show("Player", "taps");
// A press lasts one frame, because Frame clears the input after Update.
Engine.Press();
scene.Frame();
Show("Talking", hero.animator.GetBool("talk"));
Show("Player", "fires the gun");
hero.DoAction("Gun");
scene.Frame();
Show("Gun", hero.animator.GetBool("gun") + ", music playing " + MusicController.Instance.Source.isPlaying);
hero.DoAction("Money");
selector.ShowBonusPopup();
Show("Bonus panel", selector.bonusPanel.activeSelf ? selector.bonusPanel.GetComponent<UILabel>().text + " [" + selector.bonusPanel.GetComponent<UISprite>().spriteName + "]" : "hidden");

Show("Player", "taps 18 times more");
// Each tap gets its own frame, since the input is cleared after every frame.
for (int i = 0; i < 18; i++)
{
    Engine.Press();
    scene.Frame();
}
// Counts the ShowInterstitial calls; no ad is shown.
Show("Interstitials asked for", Chartboost.interstitials);
Show("Player", "switches to Bob");
scene.Switcher.Switch("Bob");
Show("Heroes shown", string.Join(", ", scene.Heroes.Where(go => go.activeSelf).Select(go => go.name)) + "; play button aims at " + scene.PlayButton.target.name);

void ShowShop()
{
    Show("Shop", shop.Description.text + (shop.LockedObject.activeSelf ? " [locked]" : "") + (shop.SelectedObject.activeSelf ? " [chosen]" : "") + (shop.Light.activeSelf ? "" : " [light off]"));
}

void ShowSelector()
{
    // The shown hero is the one whose marker's On child is active; that index also picks the name
    // and the lock button.
    int shown = Array.FindIndex(selector.markersData, marker => marker.enableMarker.activeSelf);
    Show("Selector", selector.description.text + " (" + Scene.Names[shown] + ", grid x " + selector.grid.transform.localPosition.x + ")"
        + (selector.charactersData[shown].lockButton.activeSelf ? " [locked]" : "") + (selector.selectedButton.activeSelf ? " [chosen]" : ""));
}

// The value goes through string concatenation, so bools print as True or False.
static void Show(string what, object value)
{
    Console.WriteLine(what + ": " + value);
}
