using UnityEngine;

public class StateJoke : BasicState {

	private enum EPhases{
		PHASE_IN,
		PHASE_LOOP,
		PHASE_OUT
	}

	EPhases Phase;

	public StateJoke(Zombie target, int id): base(target, id){
		#if UNITY_WEBPLAYER || UNITY_ANDROID || UNITY_EDITOR
		target.animator.SetBool("talk",true);
		MusicController.Instance.Source.clip = (AudioClip)Resources.Load("Jokes/"+UnityEngine.Random.Range(0,25));
		MusicController.Instance.Source.Play();
		MusicController.Instance.Source.loop = false;
		MusicController.Instance.Source.pitch = 1f;
		#endif
	}
	
	public override int Update(){
		if(!MusicController.Instance.Source.isPlaying || Input.GetMouseButtonDown(0)){
			MusicController.Instance.StopPlaying();
			target.animator.SetBool("talk", false);
			return 0;
		}
		return id;
	}
}
