/*
 * Each Swing shows the pickaxe model and fires the swing animation trigger. A check every two
 * seconds hides the model once more than a second has passed without a swing.
 */
using UnityEngine;

public class Pickaxe : MonoBehaviour {
	public Animator animator;
	public Transform pickaxeModel;

  /// <summary>
  /// Holds the time of the latest swing, which HidePickaxeModel compares against.
  /// </summary>
  public float lastSwing;

  public void Start() {
    InvokeRepeating("HidePickaxeModel", 2f, 2f);
  }

  public void HidePickaxeModel() {
    if ((Time.time - lastSwing) > 1f) {
      pickaxeModel.gameObject.SetActive (false);
    }
  }

  public void Swing() {
    pickaxeModel.gameObject.SetActive (true);
    animator.SetTrigger ("swing");
    lastSwing = Time.time;
  }
}
