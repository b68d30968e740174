/*
 * Drives a swipeable hero picker. A grid holds one entry per hero and is dragged or snapped
 * sideways; the hero in view is tracked as the current index, while a separate selected index
 * records the hero actually chosen to play. compareCharacters refreshes unlock state from
 * BonusCharacters and sets each entry's buttons and description, then updatePosition, updateLabels
 * and updateButtons follow the current index. Each release of the left mouse button reruns that
 * sequence, and Start points at hero 0 and tries to choose it. Choosing an unlocked hero rewires
 * the play and record buttons and the Zombie and MusicController singletons to that hero's object.
 */
using UnityEngine;

public class CharacterSelectorManager : MonoBehaviour 
{    
    /// <summary>
    /// Inspector data for one hero entry; name is matched against BonusCharacters by exact text,
    /// and description is overwritten by compareCharacters.
    /// </summary>
    [System.Serializable]
    public class CharacterGUIData
    {
        public string name;
        public string description;
        public string ico;
        public GameObject lockButton;
        public GameObject enableButton;
        public GameObject disableButton;
    }

    /// <summary>
    /// One marker pair per hero; updateButtons turns on the enable marker only at the current index
    /// and the disable marker everywhere else.
    /// </summary>
    [System.Serializable]
    public class MarkersGUIData
    {
        public GameObject enableMarker;
        public GameObject disableMarker;
    }

    /// <summary>
    /// Static, so shared by all instances; ShowBonusPopup compares it with showCount and resets it
    /// to 0 whenever the threshold is passed.
    /// </summary>
    public static int animationChangeCount = 0;
    public static bool isPause = false;

    public int showCount = 0;

    /// <summary>
    /// Horizontal spacing between hero entries in grid space; updateIndex divides the grid x by it
    /// and updatePosition multiplies the index by it, so it must not be 0.
    /// </summary>
    public int step = 0;
    public UIGrid grid;
    public UILabel description;
    public UIButtonMessage playButton;
    public UICheckbox recButton;

    public GameObject selectedButton;

    public GameObject sorryPanel;
    public GameObject bonusPanel;

    public MarkersGUIData[] markersData;
    public CharacterGUIData[] charactersData;

    /// <summary>
    /// selectedCharacterIndex is the hero chosen to play, currentCharacterIndex the one in view;
    /// isIndexChanged makes the next updateIndex call keep a set index instead of reading it back
    /// from the grid position.
    /// </summary>
    private int selectedCharacterIndex = 0;
    private int currentCharacterIndex = 0;
    private bool isIndexChanged = false;

    /// <summary>
    /// Linear search by exact name; returns the first match, or null if no entry has that name.
    /// </summary>
    public CharacterGUIData GetCharacterByName(string _name)
    {
        foreach (var character in charactersData)
        {
            if (character.name == _name)
                return character;
        }
        return null;
    }


    public void ShowBonusPopup()
    {

        Debug.Log("Animation count: " + animationChangeCount + "/" + showCount);
        // Fires only when the count exceeds showCount, so with showCount 3 the popup needs a count
        // of 4. The counter resets even if no close bonus, hero or matching entry is found and no
        // popup opens.
        if (animationChangeCount > showCount)
        {
            Debug.Log("Show Popup");
            animationChangeCount = 0;
            var bonus = BonusCharacters.BonusController.GetCloseBonus();
            if (bonus != null)
            {
                var character = BonusCharacters.CharactersController.GetCharacterWithBonus(bonus.name);
                if (character != null)
                {
                    var characterData = GetCharacterByName(character.name);
                    if (characterData != null)
                    {
                        CharacterSelectorInfoPanel panel = bonusPanel.GetComponent<CharacterSelectorInfoPanel>();
                        string description = "Play " + bonus.days.ToString() + " days to open " + bonus.name;
                        panel.setDescription(description);
                        panel.setIco(characterData.ico);
                        bonusPanel.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Out-of-range indices are ignored. The flag is set so the next updateIndex keeps this index
    /// rather than recomputing it from the grid's old x before the spring moves it.
    /// </summary>
    public void SelectCharacterByIndex(int _index = 0)
    {
        if (_index < 0 || _index >= charactersData.Length)
            return;

        isIndexChanged = true;
        currentCharacterIndex = _index;

        compareCharacters();
        updatePosition();
        updateLabels();
        updateButtons();
    }

    /// <summary>
    /// Tries to make the hero at _index the one played. A locked hero opens the sorry panel
    /// instead: hero 0 gets an empty message, a hero whose predecessor is unlocked gets the
    /// days-to-open text, and otherwise the player is told to unlock earlier heroes first.
    /// </summary>
    public void ChooseCharacterByIndex(int _index = 0)
    {
        if (_index < 0 || _index >= charactersData.Length)
            return;

        var character = BonusCharacters.CharactersController.GetCharacterByID(_index);

        if (character == null)
            return;

        string description = string.Empty;
        var bonus = BonusCharacters.BonusController.GetBonusByName(character.bonus);
        var ico = charactersData[_index].ico;
        var panel = sorryPanel.GetComponent<CharacterSelectorInfoPanel>();

        if (!character.isEnabled)
        {
            if (_index > 0)
            {
				var previousCharacter = BonusCharacters.CharactersController.GetCharacterByID(_index-1);
                if (previousCharacter.isEnabled)
                {
                    // A hero with no bonus entry keeps the description empty.
                    if (bonus != null)
                        description = "Play " + bonus.days.ToString() + " days to open " + character.name;
                }
                else
                    description = "Please, unlock previous heroes first";
            }
            panel.setDescription(description);
            panel.setIco(ico);
            sorryPanel.SetActive(true);

            return;
        }

        // Reached only for an unlocked hero; the selection is pushed to CharactersController
        // before its object is read back, so the buttons and singletons below all point at the new
        // hero.
        selectedCharacterIndex = _index;
        BonusCharacters.CharactersController.SelectCharacter(selectedCharacterIndex);        
        var selectedCharacter = BonusCharacters.CharactersController.GetSelectedCharacterObject();
        
        playButton.target = selectedCharacter;
        recButton.eventReceiver = selectedCharacter;

        Zombie zombie = selectedCharacter.GetComponent<Zombie>();
        MusicController music = selectedCharacter.GetComponent<MusicController>();
        Zombie.Instance = zombie;
        MusicController.Instance = music;
        TutorialController.Instance.ChangeEventListener();
    }

    /// <summary>
    /// Refreshes bonus and hero state first. Entries with both a hero and a bonus get their lock,
    /// enable and disable buttons and description set from isEnabled; an entry missing either only
    /// logs a warning and keeps its previous buttons and text.
    /// </summary>
    private void compareCharacters()
    {
        BonusCharacters.BonusController.UpdateBonuses();
        BonusCharacters.CharactersController.UpdateCharacters();

        foreach (var characterData in charactersData)
        {
            var character = BonusCharacters.CharactersController.GetCharacterByName(characterData.name);            
            var bonus = character != null ? BonusCharacters.BonusController.GetBonusByName(character.bonus) : null;

            if (character != null)
            {
                if (bonus != null)
                {
                    if (character.isEnabled)
                    {
                        characterData.enableButton.SetActive(true);
                        characterData.disableButton.SetActive(false);                        
                        characterData.lockButton.SetActive(false);
                        characterData.description = character.description;
                    }
                    else
                    {
                        characterData.enableButton.SetActive(false);
                        characterData.disableButton.SetActive(true);                        
                        characterData.lockButton.SetActive(true);
                        characterData.description = "Play " + bonus.days.ToString() + " days to open " + characterData.name;
                    }
                }
                else
                {
                    Debug.LogWarning("WARNING: Bonus " + character.bonus + " not create!");                    
                }
            }
            else
            {
                Debug.LogWarning("WARNING: Character " + characterData.name + " not create!");                
            }
        }
    }

    /// <summary>
    /// Skips exactly one call after SelectCharacterByIndex, otherwise derives the index from how
    /// far the grid is scrolled.
    /// </summary>
    private void updateIndex()
    {
        if (isIndexChanged)
        {
            isIndexChanged = false;
            return;
        }
        
        // Example: step 400 and grid x -830 give -2.075, which rounds to -2, so index 2. A grid
        // dragged past the first hero gives 0, and results past the last hero are clamped to it.
        currentCharacterIndex = Mathf.Max(0, -Mathf.RoundToInt(grid.transform.localPosition.x / step));
        if (currentCharacterIndex >= charactersData.Length)
            currentCharacterIndex = charactersData.Length - 1;
    }

    private void updatePosition()
    {
        // Inverse of updateIndex: index 2 with step 400 targets x -800, and the spring eases the
        // grid there keeping its y and z.
        int x = -(currentCharacterIndex * step) ;
        Vector3 target = new Vector3(x,grid.transform.localPosition.y,grid.transform.localPosition.z);

        SpringPosition.Begin(grid.gameObject, target, 100.0f);
    }

    /// <summary>
    /// Resets every marker before lighting the current one; the selected button shows only when the
    /// hero in view is the one chosen to play.
    /// </summary>
    private void updateButtons()
    {
        foreach (var markerData in markersData)
        {
            markerData.disableMarker.SetActive(true);
            markerData.enableMarker.SetActive(false);
        }

        markersData[currentCharacterIndex].enableMarker.SetActive(true);
        markersData[currentCharacterIndex].disableMarker.SetActive(false);

        selectedButton.SetActive(currentCharacterIndex == selectedCharacterIndex);        
    }

    private void updateLabels()
    {
        description.text = charactersData[currentCharacterIndex].description;
    }

    /// <summary>
    /// Hero 0 is both put in view and chosen at start, so the play and record buttons get a target
    /// unless hero 0 is locked, in which case the sorry panel opens.
    /// </summary>
    void Start()
    {       
        SelectCharacterByIndex();        
        ChooseCharacterByIndex();        
    }

    /// <summary>
    /// The index follows the grid every frame while dragging, but the snap, labels and buttons
    /// refresh only on mouse release.
    /// </summary>
    void Update()
    {
        updateIndex();

        if(Input.GetMouseButtonUp(0))
        {
            compareCharacters();
            updatePosition();
            updateLabels();
            updateButtons();
        }
    }
}
