// The host's part: the scene that Unity would load, built in code with the scripts' real classes
// and their fields wired as the Inspector would, and what the shop items' clips would do.
// No logic of the game's own.
using CharacterShopScripts;
using UnityEngine;

/// <summary>
/// Builds the whole scene in its constructor and keeps the parts that the driver reads or pokes.
/// </summary>
public class Scene
{
    /// <summary>
    /// The order here fixes each index: hero i, its shop item, marker i, grid cell i and
    /// CharacterBase slot i all mean Names[i].
    /// </summary>
    public static readonly string[] Names = { "Kevin", "Stuart", "Bob", "Purple" };

    public readonly CharacterBase Base;
    public readonly GameObject[] Heroes = new GameObject[4];
    public readonly UIButtonMessage PlayButton;
    public readonly UICheckbox RecButton;
    public readonly CharacterShop Shop;
    public readonly CharacterSelectorManager Selector;
    public readonly CharacterSelectorMarker[] Markers = new CharacterSelectorMarker[4];
    public readonly CharacterSwitcher Switcher;

    public Scene()
    {
        // Empties the engine's component list first, so a second Scene's frames don't also run the
        // components of one built earlier.
        Engine.Clear();
        // Unlock days by index: Kevin 0, Stuart 1, Bob 3, Purple 7.
        int[] days = { 0, 1, 3, 7 };
        // The object is active, so AddComponent already sends Awake and OnEnable before Characters
        // is assigned; Start waits for the first frame.
        Base = Make("CharacterBase").AddComponent<CharacterBase>();
        Base.Characters = new CharacterData[4];
        Make("Tutorial").AddComponent<TutorialController>();
        var menu = Make("Menu");
        PlayButton = Make("PlayButton", menu).AddComponent<UIButtonMessage>();
        RecButton = Make("RecButton", menu).AddComponent<UICheckbox>();
        for (int i = 0; i < 4; i++)
        {
            var hero = Heroes[i] = Make(Names[i]);
            // Zombie's Awake runs inside AddComponent and sets the idle state; the Animator field
            // is filled right after that.
            hero.AddComponent<Zombie>().animator = hero.AddComponent<Animator>();
            hero.AddComponent<MusicController>().Source = hero.AddComponent<AudioSource>();
            // A prefab's components get no messages; only clones made with Instantiate get them.
            var item = Prefab(Names[i] + "ShopItem").AddComponent<CharacterShopMecanimCtrl>();
            item.Anim = item.gameObject.AddComponent<Animator>();
            // At one unit per Frame, a walk from 5 to -5 takes ten frames, the count Program runs
            // after each swipe.
            item.StartPosition = 5;
            item.StopPosition = -5;
            Base.Characters[i] = new CharacterData { Name = Names[i], DaysToUnlock = days[i], CharacterPrefab = hero, CharacterShopItem = item };
        }

        // Built inactive, so the shop's scripts get no Awake or OnEnable until Program calls
        // SetActive(true).
        var shop = Make("Shop", null, false);
        Shop = shop.AddComponent<CharacterShop>();
        Shop.ActiveObjects = new[] { Make("ShopBackground", null, false) };
        Shop.HideObjects = new[] { menu };
        Shop.ItemsRoot = Make("Items", shop);
        Shop.PointRoot = Make("Points", shop).AddComponent<AUIGrid>();
        Shop.PointRoot.cellWidth = 40;
        Shop.PointRoot.IsCenter = true;
        // The page dot is a prefab too; Instantiate's field remapping points a clone's ActiveState
        // and DeactiveState at the clone's own On and Off children.
        var point = Prefab("Point").AddComponent<CharacterShopPoint>();
        point.ActiveState = Make("On", point.gameObject);
        point.DeactiveState = Make("Off", point.gameObject);
        Shop.PointPrefab = point.gameObject;
        Shop.SelectedObject = Make("Tick", shop);
        Shop.LockedObject = Make("Lock", shop);
        Shop.Light = Make("Light", shop);
        Shop.Description = Make("Description", shop).AddComponent<UILabel>();
        var shopSelector = Make("ShopSelector").AddComponent<CharacterSelectorShop>();
        shopSelector.characterShop = Shop;
        shopSelector.playButton = PlayButton;
        shopSelector.recButton = RecButton;
        Shop.Reciever = shopSelector.gameObject;
        Shop.SendMessageOnClose = "SelectCharacter";

        var selector = Make("Selector");
        Selector = selector.AddComponent<CharacterSelectorManager>();
        Selector.step = 400;
        Selector.showCount = 3;
        Selector.grid = Make("Grid", selector).AddComponent<UIGrid>();
        Selector.description = Make("Description", selector).AddComponent<UILabel>();
        Selector.playButton = PlayButton;
        Selector.recButton = RecButton;
        Selector.selectedButton = Make("Tick", selector);
        Selector.sorryPanel = Panel("SorryPanel", selector);
        Selector.bonusPanel = Panel("BonusPanel", selector);
        Selector.markersData = new CharacterSelectorManager.MarkersGUIData[4];
        Selector.charactersData = new CharacterSelectorManager.CharacterGUIData[4];
        for (int i = 0; i < 4; i++)
        {
            // marker.index i pairs the marker with markersData[i] and charactersData[i]; Program's
            // second marker is Stuart's.
            var marker = Markers[i] = Make("Marker" + i, selector).AddComponent<CharacterSelectorMarker>();
            marker.manager = Selector;
            marker.index = i;
            Selector.markersData[i] = new CharacterSelectorManager.MarkersGUIData { enableMarker = Make("On", marker.gameObject), disableMarker = Make("Off", marker.gameObject) };
            var cell = Make(Names[i], Selector.grid.gameObject);
            // Icons are named after the hero, e.g. Bob gets "Bob_ico"; each cell holds Lock,
            // Enable and Disable children.
            Selector.charactersData[i] = new CharacterSelectorManager.CharacterGUIData { name = Names[i], ico = Names[i] + "_ico", lockButton = Make("Lock", cell), enableButton = Make("Enable", cell), disableButton = Make("Disable", cell) };
        }

        Make("Taps").AddComponent<ChartboostTaps>();
        Switcher = Make("Switcher").AddComponent<CharacterSwitcher>();
        Switcher.Kevin = Heroes[0];
        Switcher.Stuart = Heroes[1];
        Switcher.Bob = Heroes[2];
        Switcher.Purple = Heroes[3];
        Switcher.ChoseButton = Make("ChooseButton", menu);
        Switcher.PlayButton = PlayButton;
        Switcher.RecButton = RecButton;
    }

    /// <summary>
    /// Runs frames. Before each, the shop items' clips: a walking hero moves left by one, and one
    /// told to stay reaches the Idle state.
    /// </summary>
    public void Frame(int count = 1)
    {
        for (; count > 0; count--)
        {
            // The items are whatever children ItemsRoot holds this frame; the constructor puts
            // none there.
            var items = Shop.ItemsRoot.transform;
            for (int i = 0; i < items.childCount; i++)
            {
                var item = items.GetChild(i).GetComponent<CharacterShopMecanimCtrl>();
                if (!item.gameObject.activeSelf || item.Ready)
                    continue;
                // The Stay bool picks the clip: true plays Idle and holds the item still, false
                // plays Walk.
                bool stay = item.Anim.GetBool("Stay");
                item.Anim.Play(stay ? "Idle" : "Walk");
                // Walking moves x down by one per frame, from 5 to 4 on the first.
                if (!stay)
                    item.transform.localPosition.x -= 1;
            }
            Engine.Frame();
        }
    }

    /// <summary>
    /// The player drags the selector's grid to x and lets go.
    /// </summary>
    public void DragGrid(float x)
    {
        // Press and Release each need their own Frame, since Engine.Frame clears the input after
        // Update; the grid moves between two frames as a drag would.
        Engine.Press();
        Frame();
        Selector.grid.transform.localPosition.x = x;
        Frame();
        Engine.Release();
        Frame(2);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent)
            go.transform.parent = parent.transform;
        // Set before any component is added, so components on an inactive object wait for
        // SetActive(true) to get Awake.
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name)
    {
        // isPrefab is set before any component exists, so none of them ever gets Awake.
        return new GameObject(name) { isPrefab = true };
    }

    static GameObject Panel(string name, GameObject parent)
    {
        // Inactive from the start, so the panel's Awake waits until it is shown.
        var panel = Make(name, parent, false).AddComponent<CharacterSelectorInfoPanel>();
        panel.description = panel.gameObject.AddComponent<UILabel>();
        panel.ico = panel.gameObject.AddComponent<UISprite>();
        return panel.gameObject;
    }
}
