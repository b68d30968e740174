/*
 * Clicking this marker scrolls the manager to the hero at index.
 */
using UnityEngine;

public class CharacterSelectorMarker : MonoBehaviour 
{
    public CharacterSelectorManager manager;
    public int index = 0;

    public void OnClick()
    {
        manager.SelectCharacterByIndex(index);        
    }
}
