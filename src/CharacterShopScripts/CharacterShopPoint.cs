/*
 * Shows the active or inactive look of one shop page point, keeping exactly one of the two on.
 */
using UnityEngine;

namespace CharacterShopScripts
{
    public class CharacterShopPoint : MonoBehaviour 
    {
        public GameObject ActiveState, DeactiveState;

        public void SetActive(bool state)
        {
            ActiveState.SetActive(state);
            DeactiveState.SetActive(!state);
        }
    }
}
