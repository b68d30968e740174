/// <summary>
/// The hero's idle state, and the base of the others.
/// </summary>
public class BasicState {

	static readonly string[] actions = { "Idle", "Joke", "Gun", "Money" };

	public Zombie target;
	public int id;

	public BasicState(Zombie target, int id) {
		this.target = target;
		this.id = id;
	}

	/// <summary>
	/// The id of the state to run next: its own, so the state stays.
	/// </summary>
	public virtual int Update() {
		return id;
	}

	/// <summary>
	/// Switches the hero to the state that the action names: "Joke", "Gun" or "Money".
	/// </summary>
	public virtual void DoAction(string action) {
		int next = System.Array.IndexOf(actions, action);
		if (next > 0)
			target.SetState(next);
	}
}
