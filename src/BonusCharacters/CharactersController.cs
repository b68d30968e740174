/*
 * Copies each hero of CharacterBase.Instance.Characters into a static list of Character records
 * holding the name, description and IsActive, with bonus set to the hero's own name, so
 * GetCharacterWithBonus(x) finds the same record as GetCharacterByName(x). The list stays empty
 * until UpdateCharacters runs, and it does not follow later changes to the base. SelectCharacter
 * only stores an index, which GetSelectedCharacterObject reads straight from CharacterBase.
 */
using System.Collections.Generic;
using CharacterShopScripts;
using UnityEngine;

namespace BonusCharacters
{
    public class Character
    {
        public string name;
        public string bonus;
        public string description;
        public bool isEnabled;
    }

    /// <summary>
    /// The heroes that CharacterBase keeps, in its order, as the selector screens read them.
    /// </summary>
    public static class CharactersController
    {
        private static readonly List<Character> characters = new List<Character>();
        private static int selected;

        public static void UpdateCharacters()
        {
            characters.Clear();
            foreach (var character in CharacterBase.Instance.Characters)
                characters.Add(new Character { name = character.Name, bonus = character.Name, description = character.Description, isEnabled = character.IsActive });
        }

        public static Character GetCharacterByID(int id)
        {
            // Out-of-range ids, such as -1 or 4 with four heroes, give null.
            return id >= 0 && id < characters.Count ? characters[id] : null;
        }

        public static Character GetCharacterByName(string name)
        {
            return characters.Find(character => character.name == name);
        }

        public static Character GetCharacterWithBonus(string bonus)
        {
            return characters.Find(character => character.bonus == bonus);
        }

        public static void SelectCharacter(int index)
        {
            selected = index;
        }

        public static GameObject GetSelectedCharacterObject()
        {
            return CharacterBase.Instance.Characters[selected].CharacterPrefab;
        }
    }
}
