using UnityEngine;

/// <summary>
/// Component with empty Start and Update, so attaching it adds no behaviour.
/// </summary>
public class RagdollDrag : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
