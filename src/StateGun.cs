using UnityEngine;

public class StateGun : BasicState {

	bool flag, flag1, flag2, flag3;

	public StateGun(Zombie target, int id): base(target, id) {
	
		#if UNITY_IPHONE || UNITY_ANDROID || UNITY_EDITOR
		MusicController.Instance.StopPlaying();
		target.animator.SetBool("gun",true);
		target.time = 0f;
		#endif
	}
	
	bool _flag, _flag1, _flag2;

}
