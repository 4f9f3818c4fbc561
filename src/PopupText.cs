/*
 * Text that floats upward at two units per second every frame. Launch sets the string, starts
 * lowering the renderer material's alpha, and destroys the object after one second.
 */
using UnityEngine;
using ScottGarland;

public class PopupText : MonoBehaviour {
  public static readonly float DEFAULT_FADING_RATE = 0.01f;
  public static readonly float DEFAULT_FLOAT_SPEED = 2f;
  public static readonly float DEFAULT_LIFE = 1f;

	public TextMesh text;

  bool fadeOut;
  MeshRenderer r;

  /// <summary>
  /// The child MeshRenderer is cached here, and FadeOut writes to its material color.
  /// </summary>
  void Awake() {
    r = GetComponentInChildren<MeshRenderer>();
  }

  void Update() {
    FloatUp();
    if (fadeOut) {
      FadeOut();
    }
  }

  public void SetText (string str) {
    text.text = str;
  }

  public void Launch (string str) {
    SetText(str);
    Invoke("DestroyGameObject", DEFAULT_LIFE);
    fadeOut = true;
  }

  public void DestroyGameObject() {
    Destroy(gameObject);
  }

  void FloatUp() {
    Vector3 newLocalPos = transform.position;
    newLocalPos.y = newLocalPos.y + (DEFAULT_FLOAT_SPEED * Time.deltaTime);
    transform.position = newLocalPos;
  }

  void FadeOut() {
    Color color = r.material.color;
    // Alpha drops by 0.01 per frame rather than per second, so at 60 frames per second it loses
    // 0.6 within the one-second life.
    color.a = color.a - DEFAULT_FADING_RATE;
    r.material.color = color;
  }
}
