/*
 * Each frame moves a character controller from the CnControls axes, turns it about its y axis from
 * a touch axis, then sets the animator speed from the resulting velocity.
 */
using UnityEngine;
using CnControls;

public class SimplePlayerController : MonoBehaviour
{
    public float sensivityPosition = 5;
    public float sensivityRotation = 5;
    CharacterController _char;
    Vector3 rotation;
    Animator animator;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        _char = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        updatePosition();
        updateRotation();
        controlAnimator();
	}

    void updatePosition()
    {
        changePosition();
    }

    void changePosition()
    {
        float _x = CnInputManager.GetAxis("Horizontal");
        float _y = CnInputManager.GetAxis("Vertical");
        Vector3 moveVector = new Vector3(_x, 0, _y);
        // Movement is along world axes, not the facing direction; an axis value of 1 with
        // sensivityPosition 5 moves 5 units per second.
        _char.Move(moveVector * sensivityPosition * Time.deltaTime);
    }

    void updateRotation()
    {
        float _x = CnInputManager.GetAxis("MouseTouchX");
        float _y = -CnInputManager.GetAxis("MouseTouchY");
        // With t at 0, Lerp returns its first argument, so the rotation is just (0, x, 0) and the
        // vertical touch value has no effect.
        rotation = Vector3.Lerp(new Vector3(0, _x), new Vector3(0, _y), 0);
        gameObject.transform.Rotate(rotation * sensivityRotation);
    }

    void controlAnimator()
    {
        if(_char.velocity.x != 0 || _char.velocity.z != 0)
        {
            animator.SetFloat("Speed_f", 0.5f);
            animator.SetFloat("Speed_f", 1f);
        }
        else
        {
            animator.SetFloat("Speed_f", 0.5f);
            animator.SetFloat("Speed_f", 0f);
        }
    }
}
