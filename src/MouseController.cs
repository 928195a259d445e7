/*
 * Moves a character toward the point where a left-click ray hits the ground layer, turns it to
 * face that point, and passes its speed to the Animator. A right click fires either the attack or
 * the special trigger, each with about even odds.
 */
using UnityEngine;

public class MouseController : MonoBehaviour {

	public float speed = 5.0f;
	public LayerMask ground;
	Vector3 targetPosition;
	public bool lookRight = true;
	Animator animator;

	// Use this for initialization
	void Start () {
		targetPosition = transform.position;
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 8888, ground))
			{
				// The -2 z offset places the target in front of the hit point along z.
				targetPosition = hit.point + new Vector3(0, 0, -2);
			}
		}

		if (Input.GetMouseButtonDown(1))
		{
			if(Random.Range(0f, 1f) > 0.5f)
			{
				animator.SetTrigger("attack");
			}
			else
			{
				animator.SetTrigger("special");
			}
		}
		// Flip Character on his direction
		if (targetPosition.x > transform.position.x && lookRight == false)
		{
			Flip();
		}
		else if (targetPosition.x < transform.position.x && lookRight == true)
		{
			Flip();
		}
		
		// The position before the move is kept so that this frame's distance divided by deltaTime
		// gives the animator speed. That speed drops to zero once the target is reached.
		Vector3 position = transform.position;
		// Move _character
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

		// Set animator param "speed"
		animator.SetFloat("speed", ((transform.position - position).magnitude / Time.deltaTime));
	}

	public void Flip()
	{
		Vector3 temp = transform.localScale;
		// Negating the x scale mirrors the character. lookRight records which way it faces, so
		// Update flips it only when the direction changes.
		temp.x *= -1;
		transform.localScale = temp;
		lookRight = !lookRight;
	}
}
