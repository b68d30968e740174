/*
 * Shows one of four fixed hero objects by name and points the play and record buttons at it. Every
 * hero and the choose button are hidden first; "All" shows Kevin plus the choose button, and any
 * other name leaves everything hidden with the buttons unchanged. Names are matched
 * case-sensitively.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSwitcher : MonoBehaviour
{
    public GameObject Kevin;
    public GameObject Stuart;
    public GameObject Bob;
    public GameObject Purple;
    public GameObject ChoseButton;

    public UIButtonMessage PlayButton;
    public UICheckbox RecButton;

    private static Dictionary<string, int> bd;

    public void Switch(string _name)
    {
        Kevin.SetActive(false);
        Stuart.SetActive(false);
        Bob.SetActive(false);
        Purple.SetActive(false);
        ChoseButton.SetActive(false);

        switch (_name)
        {
            case "Kevin":
                Kevin.SetActive(true);
                PlayButton.target = Kevin;
                RecButton.eventReceiver = Kevin;
                break;

            case "Stuart":
                Stuart.SetActive(true);
                PlayButton.target = Stuart;
                RecButton.eventReceiver = Stuart;
                break;

            case "Bob":
                Bob.SetActive(true);
                PlayButton.target = Bob;
                RecButton.eventReceiver = Bob;
                break;

            case "Purple":
                Purple.SetActive(true);
                PlayButton.target = Purple;
                RecButton.eventReceiver = Purple;
                break;

            case "All":
                Kevin.SetActive(true);
                ChoseButton.SetActive(true);
                PlayButton.target = Kevin;
                RecButton.eventReceiver = Kevin;
                break;
        }
    }
}
