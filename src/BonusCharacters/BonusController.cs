using System.Collections.Generic;
using CharacterShopScripts;

namespace BonusCharacters
{
    public class Bonus
    {
        public string name;
        public int days;
    }

    /// <summary>
    /// One bonus per CharacterBase hero: the days played in a row that unlock it.
    /// </summary>
    public static class BonusController
    {
        private static readonly List<Bonus> bonuses = new List<Bonus>();

        public static void UpdateBonuses()
        {
            bonuses.Clear();
            foreach (var character in CharacterBase.Instance.Characters)
                bonuses.Add(new Bonus { name = character.Name, days = character.DaysToUnlock });
        }

        public static Bonus GetBonusByName(string name)
        {
            return bonuses.Find(bonus => bonus.name == name);
        }

        /// <summary>
        /// The bonus of the first locked hero, or null once all are unlocked.
        /// </summary>
        public static Bonus GetCloseBonus()
        {
            var character = CharacterBase.NextLockedCharacter();
            return character != null ? GetBonusByName(character.Name) : null;
        }
    }
}
