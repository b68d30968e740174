/*
 * Moves one shop model through walk-in, stay and walk-out by setting the Animator's Stay flag; the
 * script never moves the model itself and only reads its local x, which must decrease along the
 * way. Enabled while not Ready, it starts at StartPosition facing MoveRotation. At or past
 * StayPosition it sets Stay and turns Ready once the base layer reaches Idle. After Next it walks
 * again and deactivates itself at or past StopPosition.
 */
using UnityEngine;

namespace CharacterShopScripts
{
    public class CharacterShopMecanimCtrl : MonoBehaviour
    {
        public Animator Anim;
        public float StartPosition = 0;
        public float StayPosition = 0;
        public float StopPosition = 0;
        public Vector3 MoveRotation = new Vector3(0, -90, 0);
        public Vector3 StayRotation = new Vector3(0, 180, 0);

        public bool Ready;

        private Transform _transform;
        private bool _next;

        public void Awake()
        {
            _transform = transform;
        }

        public void OnEnable()
        {
            if (!Ready)
            {
                
                _transform.localPosition = new Vector3(StartPosition, 0, 0);
                _transform.localEulerAngles = MoveRotation;
                Anim.SetBool("Stay", false);
            }
            _next = false;
            Anim.speed = 2f;
        }

        public void Update()
        {
            Vector3 pos = _transform.localPosition;
            if (!_next)
            {
                if (!Ready)
                {
                    if (pos.x <= StayPosition)
                    {
                        Anim.SetBool("Stay", true);
                        if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                            Ready = true;
                    }
                }
            } 
            else if (pos.x <= StopPosition)
            {
                gameObject.SetActive(false);
            }
        }

        [ContextMenu("Next")]
        public void Next()
        {
            _next = true;
            Ready = false;
            Anim.SetBool("Stay", false);
        }
    }
}
