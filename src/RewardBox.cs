/*
 * Forwards a mouse click on this object's collider to the reward manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBox : MonoBehaviour {

    void OnMouseDown() {
        RewardManager.instance.RewardBoxClicked();
    }
}
