/*
 * Tracks hero unlock progress kept in PlayerPrefs. On Start it restores the session times, counts
 * whole days since the current play streak began, unlocks heroes in order and schedules local push
 * reminders. Heroes unlock one at a time: only the first locked hero counts down, and unlocking it
 * restarts the streak, so each later hero needs its own full DaysToUnlock. Awake publishes the
 * static Instance, which other scripts read for the hero list.
 */
using UnityEngine;

namespace CharacterShopScripts
{
    [RequireComponent(typeof(PushNotificationsAndroid))]
    public class CharacterBase : MonoBehaviour
    {
        public static CharacterBase Instance;

        public PushNotificationsAndroid Push;
        public string SaveDataPrefix = "cb_";
        public CharacterData[] Characters;

        public static System.DateTime LastSession;
        public static System.DateTime StartOnlineSession;

        public static int OnlineDays;


        /// <summary>
        /// Returns the first hero not yet unlocked, or null when all are; it reads Instance, so
        /// Awake must have run.
        /// </summary>
        public static CharacterData NextLockedCharacter()
        {
            foreach (var character in Instance.Characters)
            {
                if (!character.IsActive)
                    return character;
            }
            return null;
        }


        public void Awake()
        {
            Instance = this;
        }

        public void Start()
        {
            // A missing key falls back to now, so a first launch counts as a zero-day gap.
            LastSession = System.DateTime.Parse(PlayerPrefs.GetString("LastSessionTime", System.DateTime.Now.ToString()));
            if (!PlayerPrefs.HasKey("StartOnlineSession"))
                PlayerPrefs.SetString("StartOnlineSession", System.DateTime.Now.ToString());
            StartOnlineSession = System.DateTime.Parse(PlayerPrefs.GetString("StartOnlineSession", System.DateTime.Now.ToString()));
            PlayerPrefs.SetString("LastSessionTime", System.DateTime.Now.ToString());
            Debug.Log("LastSessionTime: " + LastSession + " StartOnlineSessin: " + StartOnlineSession);
            // A gap of two or more whole days since the last session restarts the streak;
            // TimeSpan.Days truncates, so 47 hours still counts as 1 and keeps it.
            if ((System.DateTime.Now - LastSession).Days > 1)
            {
                StartOnlineSession = System.DateTime.Now;
                Debug.Log("Reset online session");
                PlayerPrefs.SetString("StartOnlineSession", StartOnlineSession.ToString());
            }
            PlayerPrefs.Save();

            // Whole days only, e.g. a streak of 3 days 20 hours gives 3.
            OnlineDays = (System.DateTime.Now - StartOnlineSession).Days;

            Debug.Log("Online days: " + OnlineDays);

            UpdateCharacters();
            SetPushes();
        }

        /// <summary>
        /// Deletes every PlayerPrefs key, not only those under SaveDataPrefix.
        /// </summary>
        [ContextMenu("Reset")]
        public void Reset()
        {
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Replaces all scheduled notifications. If a hero is locked, only the first locked one
        /// gets reminders, at 1, 3 and 7 days and then daily from day 7 to day 11, and the method
        /// returns. With every hero unlocked it schedules five reminders naming random heroes, 0 to
        /// 4 days out.
        /// </summary>
        private void SetPushes()
        {
            if (Push == null)
                Push = GetComponent<PushNotificationsAndroid>();

            if (Push == null)
                return;
            
            Push.clearLocalNotifications();

            foreach (var character in Characters)
            {
                if (!character.IsActive)
                {
                    Push.scheduleLocalNotification(character.TomorrowDescription, 60 * 60 * 24); // 1 day
                    Push.scheduleLocalNotification(character.DescriptionZero, 60 * 60 * 24 * 3); // 3 day
                    Push.scheduleLocalNotification(character.DescriptionZero, 60 * 60 * 24 * 7); // 7 day
                    for (int i = 0; i < 5; i++)
                    {
                        Push.scheduleLocalNotification(character.DescriptionZero, 60 * 60 * 24 * 7 + 60 * 60 * 24 * i);
                    }
                    return;
                }
            }

            for (int i = 0; i < 5; i++)
            {
                Push.scheduleLocalNotification("Come and play with " + Characters[UnityEngine.Random.Range(0, Characters.Length)].Name + "!", 60 * 60 * 24 * i);
            }
        }

        /// <summary>
        /// Sets each Prefix first because IsActive builds its key from it. Unlocked heroes get
        /// DaysLeft 0; the first locked hero gets DaysToUnlock minus OnlineDays, and at 0 or below
        /// it unlocks, the streak restarts and the next hero is checked against zero days. Heroes
        /// after the first still-locked one get -1. Example: DaysToUnlock 3 with OnlineDays 1 gives
        /// DaysLeft 2.
        /// </summary>
        private void UpdateCharacters()
        {
            bool haveNext = true;
            foreach (var character in Characters)
            {
                character.Prefix = SaveDataPrefix;

                if (character.IsActive)
                {
                    character.DaysLeft = 0;
                    continue;
                }

                if (haveNext)
                {
                    character.DaysLeft = character.DaysToUnlock - OnlineDays;
                    if (character.DaysLeft <= 0)
                    {
                        character.DaysLeft = 0;
                        character.IsActive = true;
                        StartOnlineSession = System.DateTime.Now;
                        OnlineDays = 0;
                        PlayerPrefs.SetString("StartOnlineSession", StartOnlineSession.ToString());
                        Debug.Log("Reset online session");
                        PlayerPrefs.Save();
                    }
                    else
                        haveNext = false;
                }
                else
                    character.DaysLeft = -1;
            }
        }
    }

    /// <summary>
    /// Serialized hero entry; Prefix and DaysLeft are filled in at runtime by UpdateCharacters.
    /// </summary>
    [System.Serializable]
    public class CharacterData
    {
        public string Name;
        public int DaysToUnlock;
        public GameObject CharacterPrefab;
        public CharacterShopMecanimCtrl CharacterShopItem;

        [HideInInspector]
        public string Prefix;
        [HideInInspector]
        public int DaysLeft;

        /// <summary>
        /// Shop text chosen by DaysLeft: -1 means an earlier hero is still locked, 0 shows just the
        /// name, and 1 reads "Play one more day to unlock".
        /// </summary>
        public string Description
        {
            get
            {
                if (DaysLeft < 0)
                    return "Please, unlock previous heroes first";
                if (DaysLeft == 0)
                    return Name + "";
                return "Play " + ((DaysLeft == 1) ? "one" : DaysLeft.ToString()) + " more " + ((DaysLeft == 1) ? "day" : "days") + " to unlock " + Name;
            }
        }

        /// <summary>
        /// Text for a notification due a day from now, so it counts one day fewer: DaysLeft 3 gives
        /// "Play 2 more days", and DaysLeft 1 announces the unlock.
        /// </summary>
        public string TomorrowDescription
        {
            get
            {
                if (DaysLeft < 0)
                    return string.Empty;
                if (DaysLeft == 1)
                    return "Hero " + Name + " unlocked!";
                int days = DaysLeft - 1;
                return "Play " + ((days == 1) ? "one" : days.ToString()) + " more " + ((days == 1) ? "day" : "days") + " to unlock " + Name;
            }
        }
        /// <summary>
        /// Uses the full DaysToUnlock, as if the streak had just restarted.
        /// </summary>
        public string DescriptionZero
        {
            get
            {
                return "Play " + DaysToUnlock + " more " + ((DaysToUnlock == 1) ? "day" : "days") + " to unlock " + Name;
            }
        }



        /// <summary>
        /// Stored as an int under Prefix + "caracter_" + Name; heroes with DaysToUnlock 0 count as
        /// unlocked until a value is saved. Setting it does not call PlayerPrefs.Save.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (PlayerPrefs.GetInt(Prefix + "caracter_" + Name, (DaysToUnlock == 0) ? 1 : 0) != 0);
            }
            set
            {
                PlayerPrefs.SetInt(Prefix + "caracter_" + Name, (value) ? 1 : 0);
            }
        }
    }
}
