using UnityEngine;
using UnitySampleAssets.Characters.FirstPerson;

public class SimpleAnimatorController : MonoBehaviour {

    Animator _animator;
    ModifyFirstPersonController _MFPC;
	// Use this for initialization
	void OnEnable () {
        _MFPC = GetComponent<ModifyFirstPersonController>();
        _animator = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
