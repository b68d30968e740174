/*
 * Forwards its zombie and id to BasicState, and its DoAction override ignores every action.
 */
using UnityEngine;

public class StateMoney : BasicState {
	public StateMoney(Zombie target, int id) : base(target, id) {
	
	}
	
	public override void DoAction(string action) {
	}
}
