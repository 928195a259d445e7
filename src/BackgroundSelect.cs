/*
 * Picks one of four assigned sprites at random when the object starts, and puts it on this
 * object's SpriteRenderer.
 */
using UnityEngine;

public class BackgroundSelect : MonoBehaviour {

	public Sprite bg1;
	public Sprite bg2;
	public Sprite bg3;
	public Sprite bg4;
	public Sprite selectedBG;
	
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its upper bound, so this gives 1 to 8, and each sprite
		// owns two of those values.
		int randomBG = Random.Range(1,9);

		if(randomBG == 1 || randomBG == 5)
		{
			selectedBG = bg1;
		}
		else if(randomBG == 2 || randomBG == 6)
		{
			selectedBG = bg2;
		}
		else if(randomBG == 3 || randomBG == 7)
		{
			selectedBG = bg3;
		}
		else if(randomBG == 4 || randomBG == 8)
		{
			selectedBG = bg4;
		}
		gameObject.GetComponent<SpriteRenderer>().sprite = selectedBG;
	}
	
		// Update is called once per frame
	void Update () {
	}
}
