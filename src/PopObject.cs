/*
 * Animates a spawned pop object. Launch picks a random velocity and records the start time. Each
 * frame, y is then set straight from a ballistic curve that starts at height 0, while x and z
 * drift at constant speed and the scale grows. Movement stops once the object is falling at or
 * below LOWEST_POINT, and the object is destroyed DEFAULT_LIFE seconds after launch.
 */
using UnityEngine;

public class PopObject : MonoBehaviour {
  public static readonly float INITIAL_SCALE = 0.03f;
  public static readonly float MAX_SCALE = 0.07f;
  public static readonly float STEP_SCALE = 0.01f;

  public static readonly float UY_MIN = 4f;
  public static readonly float UY_MAX = 8f;
  public static readonly float UX_MIN = -1f;
  public static readonly float UX_MAX = 1f;
  public static readonly float UZ_MIN = -1f;
  public static readonly float UZ_MAX = 1f;

  /// <summary>
  /// Vertical acceleration in units per second squared, used by YComponent.
  /// </summary>
  public static readonly float A = -20f;

  public static readonly float DEFAULT_LIFE = 1f;
  public static readonly float LOWEST_POINT = 0.25f;

  float launchedTime;
  float uX;
  float uY;
  float uZ;
  float lastY;
  float scale;
  bool move;

	void Update () {
    if (move) {
			Move ();
		}
    // Adds 0.01 per frame while the scale is at or under MAX_SCALE, so growth from 0.03 takes
    // about five frames whatever the frame rate.
    if (scale <= MAX_SCALE) {
      scale += STEP_SCALE;
      transform.localScale = new Vector3 (scale, scale, scale);
    }
}

    public void Launch() {
      Invoke ("DestroyGameObject", DEFAULT_LIFE);
      uX = Random.Range (UX_MIN, UX_MAX);
      uY = Random.Range (UY_MIN, UY_MAX);
      uZ = Random.Range (UZ_MIN, UZ_MAX);
      launchedTime = Time.time;
      move = true;
      scale = INITIAL_SCALE;
    }

  void Move() {
    MoveVertically ();
    MoveHorizontally ();
  }

  void MoveVertically() {
    Vector3 newLocalPos = transform.position;
    float newY = YComponent ();
    newLocalPos.y = newY;
    transform.position = newLocalPos;

    if (MustStop (newY)) {
      move = false;
    }

    lastY = newY;
  }

  void MoveHorizontally() {
    Vector3 newLocalPos = transform.position;
    float d = Time.deltaTime;
    newLocalPos.x = newLocalPos.x + uX * d;
    newLocalPos.z = newLocalPos.z + uZ * d;
    transform.position = newLocalPos;
  }

  void DestroyGameObject() {
    Destroy (gameObject);
  }

  /// <summary>
  /// Height at time t since launch is y = uY·t + A·t²/2. For example, uY 6 at t 0.3 gives 1.8 - 0.9
  /// = 0.9, and the peak comes at t = uY/20.
  /// </summary>
  float YComponent() {
    float t = Time.time - launchedTime;
    return (uY * t) + (0.5f * A * t * t);
  }

  /// <summary>
  /// Stopping needs the object to be descending as well as low, so the rising start near zero does
  /// not stop it.
  /// </summary>
  bool MustStop(float y) {
    return y < lastY && y <= LOWEST_POINT;
  }
}
