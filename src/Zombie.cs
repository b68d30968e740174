using UnityEngine;

/// <summary>
/// The hero: runs one state at a time, from idle.
/// </summary>
public class Zombie : MonoBehaviour {

	public static Zombie Instance;

	public Animator animator;
	public float time;

	BasicState state;

	void Awake() {
		state = new BasicState(this, 0);
	}

	void Update() {
		time += Time.deltaTime;
		int next = state.Update();
		if (next != state.id)
			SetState(next);
	}

	/// <summary>
	/// Hands an action to the current state.
	/// </summary>
	public void DoAction(string action) {
		state.DoAction(action);
	}

	/// <summary>
	/// 0 idle, 1 joke, 2 gun, 3 money. Each change counts towards the bonus popup.
	/// </summary>
	public void SetState(int id) {
		switch (id) {
			case 1: state = new StateJoke(this, id); break;
			case 2: state = new StateGun(this, id); break;
			case 3: state = new StateMoney(this, id); break;
			default: state = new BasicState(this, 0); break;
		}
		CharacterSelectorManager.animationChangeCount++;
	}
}
