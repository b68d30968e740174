using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public static TutorialController Instance;

    /// <summary>
    /// The hero whose actions the tutorial listens to.
    /// </summary>
    public Zombie zombie;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeEventListener()
    {
        zombie = Zombie.Instance;
    }
}
