/*
 * Runs a carousel shop showing one animated hero model at a time, with a row of page points. Start
 * creates one model and one point per hero from CharacterBase, so CharacterBase must be set up
 * first. OnNext and OnPrev, also reached by horizontal drags, send the current model off and bring
 * the neighbour in, wrapping at both ends. Once the incoming model is Ready, Update shows the lock
 * or selected marker and the description. Clicking an unlocked hero stores Selected and closes the
 * shop, and OnDisable then sends that hero's prefab to Reciever.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CharacterShopScripts
{
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(AudioSource))]
    public class CharacterShop : MonoBehaviour
    {
        /// <summary>
        /// Turned on while the shop is open and off when it closes; HideObjects does the reverse.
        /// </summary>
        public GameObject[] ActiveObjects;

        public GameObject[] HideObjects;

        public GameObject Reciever;
        public string SendMessageOnClose;

        public GameObject ItemsRoot;

        public GameObject PointPrefab;
        public AUIGrid PointRoot; 

        /// <summary>
        /// Index of the chosen hero; only OnClick changes it, and OnDisable and
        /// CharacterSelectorShop read it.
        /// </summary>
        [HideInInspector]
        public int Selected;
        public GameObject SelectedObject;
        public GameObject LockedObject;
        public UILabel Description;
        public GameObject Light;
        public AudioClip LightClick;

        
        /// <summary>
        /// Minimum horizontal delta of a single drag event to count as a swipe.
        /// </summary>
        public float SwipeSens = 25;

        private List<CharacterShopPoint> _points = new List<CharacterShopPoint>();
        private readonly List<CharacterShopMecanimCtrl> _characterItems = new List<CharacterShopMecanimCtrl>();

        /// <summary>
        /// _needUpdate asks Update to refresh markers and text once the model at _index is Ready.
        /// </summary>
        private bool _needUpdate;
        private int _index;

        /// <summary>
        /// Points are named point_i and laid out after all are added. The first model is placed
        /// just left of its stay position and marked Ready, so it skips the walk-in; the others are
        /// created inactive.
        /// </summary>
        public void Start()
        {
            for (int i = 0; i < CharacterBase.Instance.Characters.Length; i++)
            {
                CharacterData character = CharacterBase.Instance.Characters[i];
                GameObject itemObject = NGUITools.AddChild(ItemsRoot, character.CharacterShopItem.gameObject);
                _characterItems.Add(itemObject.GetComponent<CharacterShopMecanimCtrl>());
                itemObject.SetActive(false);

                itemObject = NGUITools.AddChild(PointRoot.gameObject, PointPrefab);
                itemObject.name = "point_" + i;
                _points.Add(itemObject.GetComponent<CharacterShopPoint>());
            }
            PointRoot.Reposition();
            _index = 0;
            if (_characterItems.Count != 0)
                _characterItems[_index].gameObject.SetActive(true);
            _characterItems[_index].transform.localPosition = new Vector3(_characterItems[_index].StayPosition - 0.5f, 0, 0);
            _characterItems[_index].transform.localEulerAngles = _characterItems[_index].StayRotation;
            _characterItems[_index].Ready = true;
            _characterItems[_index].Anim.SetBool("Stay", true);

            _needUpdate = true;
            SetPoint();
        }

        /// <summary>
        /// Resets the carousel to hero 0 on every open, clearing Ready so models walk in again. On
        /// the very first enable Start has not yet run, so the model list is still empty and only
        /// markers and light change.
        /// </summary>
        public void OnEnable()
        {
            foreach (var obj in ActiveObjects)
            {
                obj.SetActive(true);
            }
            foreach (var obj in HideObjects)
            {
                obj.SetActive(false);
            }

            foreach (CharacterShopMecanimCtrl item in _characterItems)
            {
                item.gameObject.SetActive(false);
                item.Ready = false;
            }

            _index = 0;
            if (_characterItems.Count != 0)
            {
                _characterItems[_index].gameObject.SetActive(true);
                _characterItems[_index].transform.localPosition = new Vector3(_characterItems[_index].StayPosition - 0.5f, 0, 0);
                _characterItems[_index].transform.localEulerAngles = _characterItems[_index].StayRotation;
                _characterItems[_index].Ready = true;
                _characterItems[_index].Anim.SetBool("Stay", true);
            }
            SelectedObject.SetActive(false);
            LockedObject.SetActive(false);
            Description.text = string.Empty;
            Light.SetActive(true);

            _needUpdate = true;
            SetPoint();
        }

        /// <summary>
        /// Runs on every close, so Reciever gets the prefab at Selected even when no new hero was
        /// clicked.
        /// </summary>
        public void OnDisable()
        {
            foreach (var obj in ActiveObjects)
            {
                if (obj != null)
                    obj.SetActive(false);
            }
            foreach (var obj in HideObjects)
            { 
                if (obj != null)
                    obj.SetActive(true);
            }

            if (Reciever != null && !string.IsNullOrEmpty(SendMessageOnClose))
                Reciever.SendMessage(SendMessageOnClose, CharacterBase.Instance.Characters[Selected].CharacterPrefab);
                    
        }

        public void OnClose()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignored while the current model is still arriving. With 4 heroes, index 3 wraps to 0.
        /// The click sound plays only if the light had been turned off for an unlocked hero.
        /// </summary>
        public void OnNext()
        {
            if (!_characterItems[_index].Ready) return;

            _characterItems[_index].Next();

            _index++;
            if (_index >= _characterItems.Count)
                _index = 0;

            SetPoint();
            _characterItems[_index].gameObject.SetActive(true);
            SelectedObject.SetActive(false);
            LockedObject.SetActive(false);
            Description.text = string.Empty;
            if (!Light.activeSelf) 
                audio.PlayOneShot(LightClick);
            Light.SetActive(true);

            _needUpdate = true;
        }

        /// <summary>
        /// Mirror of OnNext stepping backwards; index 0 wraps to the last hero, and the outgoing
        /// model still leaves through Next.
        /// </summary>
        public void OnPrev()
        {
            if (!_characterItems[_index].Ready) return;

            _characterItems[_index].Next();

            _index--;
            if (_index < 0)
                _index = _characterItems.Count - 1;

            SetPoint();
            _characterItems[_index].gameObject.SetActive(true);
            SelectedObject.SetActive(false);
            LockedObject.SetActive(false);
            Description.text = string.Empty;
            if (!Light.activeSelf)
                audio.PlayOneShot(LightClick);
            Light.SetActive(true);

            _needUpdate = true;
        }

        /// <summary>
        /// Runs once per arrival: marks the chosen hero, shows the lock for a locked hero, or turns
        /// the light off with a click for an unlocked one.
        /// </summary>
        public void Update()
        {
            if (_needUpdate && _characterItems[_index].Ready)
            {
                _needUpdate = false;
                if (Selected == _index)
                    SelectedObject.SetActive(true);
                if (!CharacterBase.Instance.Characters[_index].IsActive)
                    LockedObject.SetActive(true);
                else
                {
                    Light.SetActive(false);
                    audio.PlayOneShot(LightClick);
                }
                Description.text = CharacterBase.Instance.Characters[_index].Description;
            }
        }

        /// <summary>
        /// Right drags go back, left drags go forward; each event is judged on its own delta, and
        /// further steps are ignored until the new model is Ready.
        /// </summary>
        private void OnDrag(Vector2 delta)
        {
            if (delta.x > SwipeSens)
            {
                OnPrev();
            }
            if (delta.x < -SwipeSens)
            {
                OnNext();
            }
        }

        /// <summary>
        /// Only a Ready, unlocked hero can be picked.
        /// </summary>
        private void OnClick()
        {
            if (CharacterBase.Instance.Characters[_index].IsActive && _characterItems[_index].Ready)
            {
                Selected = _index;
                OnClose();            
            }
        }

        private void SetPoint()
        {
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i].SetActive(_index == i);
            }
        }
    }
}
