using UnityEngine;

/// <summary>
/// The sorry and bonus panels: a text and a hero's icon.
/// </summary>
public class CharacterSelectorInfoPanel : MonoBehaviour
{
    public UILabel description;
    public UISprite ico;

    public void setDescription(string _description)
    {
        description.text = _description;
    }

    public void setIco(string _ico)
    {
        ico.spriteName = _ico;
    }
}
