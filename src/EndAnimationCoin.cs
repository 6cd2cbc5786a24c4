/*
 * Forwards an animation-end call to the coin so it deactivates.
 */
using UnityEngine;

public class EndAnimationCoin : MonoBehaviour {

	public Coin MyCoin;
	public void EndAnimation () {
		MyCoin.Deactive();
    }
}
