/*
 * Applies the hero picked in CharacterShop: refreshes hero state, selects the shop's Selected
 * index, and rewires the play and record buttons plus the Zombie and MusicController singletons to
 * that hero's object, the same wiring CharacterSelectorManager does when choosing.
 */
using UnityEngine;

public class CharacterSelectorShop : MonoBehaviour
{
    public CharacterShopScripts.CharacterShop characterShop;

    public UIButtonMessage playButton;
    public UICheckbox recButton;
        
    public void SelectCharacter()
    {
        Debug.Log("Select Character: " + characterShop.Selected);
        BonusCharacters.CharactersController.UpdateCharacters();
        BonusCharacters.CharactersController.SelectCharacter(characterShop.Selected);
        var character = BonusCharacters.CharactersController.GetSelectedCharacterObject();
        playButton.target = character;
        recButton.eventReceiver = character;
        Zombie zombie = character.GetComponent<Zombie>();
        MusicController music = character.GetComponent<MusicController>();
        Zombie.Instance = zombie;
        MusicController.Instance = music;
        TutorialController.Instance.ChangeEventListener();
    }
}
