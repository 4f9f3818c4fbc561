/*
 * Moves a character in hops on a half-second timer, and each step pushes the Rigidbody upward and
 * along one of four diagonal directions. The model's rotation is kept in line with that direction.
 * Entering any trigger sets a flag, and the next step reverses the direction. ActMining turns the
 * character south and pauses stepping until two seconds after the latest call, and the first step
 * after the pause restores the direction held before mining. Otherwise a step waits with about 10%
 * odds, or picks a random new direction with about 30% odds before moving.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour {

	public static readonly int DIR_NORTH = 1;
	public static readonly int DIR_SOUTH = 2;
	public static readonly int DIR_WEST = 3;
	public static readonly int DIR_EAST = 4;
	/// <summary>
	/// These are the horizontal and upward force of one step, and the horizontal part scales a ±1
	/// component, giving forces like (±20, 100, ±20).
	/// </summary>
	public static readonly int MOVE_FORCE_H = 20;
	public static readonly int MOVE_FORCE_V = 100;
	public static readonly float MOVE_DELAY = 0.5f;
	public static readonly float MINING_DELAY = 2f;

    Rigidbody rb;
	bool needToFlip;
	int direction;
	/// <summary>
	/// True while the character faces south for mining, with directionBeforeMining holding the
	/// direction to restore afterwards.
	/// </summary>
	bool miningMovementOn;
	int directionBeforeMining;
	/// <summary>
	/// Stepping pauses until this time, and its starting value of zero lets the first step run at
	/// once.
	/// </summary>
	float lastMiningDoneTime;

	 void Awake() {
		rb = GetComponent<Rigidbody> ();
		needToFlip = false;
		direction = DIR_SOUTH;
		lastMiningDoneTime = 0f;
	}

	void Start() {
		InvokeRepeating ("NextStep", MOVE_DELAY, MOVE_DELAY);
	}

	/// <summary>
	/// Each call pushes the pause end out again, so a call at 5.0s pauses stepping until 7.0s. Only
	/// the first call in a run saves the direction, so a repeated call never stores south as the
	/// one to restore.
	/// </summary>
	public void ActMining() {
		lastMiningDoneTime = Time.time + MINING_DELAY;
		if (miningMovementOn) {
			return;
		}
		miningMovementOn = true;
		directionBeforeMining = direction;
		direction = DIR_SOUTH;
		SyncRotationWithDirection ();
	}

	void OnTriggerEnter(Collider other) {
		needToFlip = true;
	}

	/// <summary>
	/// The checks run in a fixed order: the mining pause first, then the restore after mining, then
	/// a pending flip. Because of that order, a flip after a trigger is never skipped by a random
	/// wait.
	/// </summary>
	void NextStep() {
		if (!DoneMining()) {
			return;
		}

		if (miningMovementOn) {
			ResumeMovementRoutine ();
		} else if (needToFlip) {
            FlipDirection();
            Move ();
		} else if (ShouldWait()) {
			return;
		} else {
            if (ShouldChangeDirection()) {
                RandomDirection();
            }
            Move ();
		}
	}

    bool DoneMining() {
        return Time.time >= lastMiningDoneTime;
    }

    bool ShouldWait() {
        return Random.Range(0f, 1f) > 0.9f;
    }

    bool ShouldChangeDirection() {
        return Random.Range(0f, 1f) > 0.7f;
    }

	void ResumeMovementRoutine() {
		miningMovementOn = false;
		direction = directionBeforeMining;
		SyncRotationWithDirection ();
	}

    void Move() {
		Vector3 moveDirection = MoveDirection ();
		Vector3 dirForce = new Vector3 (moveDirection.x * MOVE_FORCE_H, MOVE_FORCE_V, moveDirection.z * MOVE_FORCE_H);
		rb.AddForce(dirForce);
	}

	void RandomDirection() {
		int[] array = {DIR_NORTH, DIR_SOUTH, DIR_EAST, DIR_WEST};
		direction = array [Random.Range (0, array.Length)];
		SyncRotationWithDirection ();
	}

	/// <summary>
	/// Each direction maps to a diagonal in world x and z, for example north gives (-1, 0, 1). An
	/// unknown value gives no horizontal push, so the step is purely upward.
	/// </summary>
	Vector3 MoveDirection() {
		if (direction == DIR_NORTH) {
			return new Vector3 (-1, 0, 1);
		} else if (direction == DIR_SOUTH) {
			return new Vector3 (1, 0, -1);
		} else if (direction == DIR_EAST) {
			return new Vector3 (1, 0, 1);
		} else if (direction == DIR_WEST) {
			return new Vector3 (-1, 0, -1);
		} else {
			return new Vector3 (0, 0, 0);
		}
	}

    void FlipDirection() {
        if (direction == DIR_NORTH) {
            direction = DIR_SOUTH;
        } else if (direction == DIR_SOUTH) {
            direction = DIR_NORTH;
        } else if (direction == DIR_EAST) {
            direction = DIR_WEST;
        } else if (direction == DIR_WEST) {
            direction = DIR_EAST;
        }
        SyncRotationWithDirection();
        needToFlip = false;
    }

    /// <summary>
    /// Each yaw points the model's forward axis along the diagonal from MoveDirection, for example
    /// 45 degrees faces (1, 0, 1) for east.
    /// </summary>
    void SyncRotationWithDirection() {
        if (direction == DIR_NORTH) {
            transform.eulerAngles = new Vector3(0, 315, 0);
        } else if (direction == DIR_SOUTH) {
            transform.eulerAngles = new Vector3(0, 135, 0);
        } else if (direction == DIR_EAST) {
            transform.eulerAngles = new Vector3(0, 45, 0);
        } else if (direction == DIR_WEST) {
            transform.eulerAngles = new Vector3(0, 225, 0);
        }
    }
}
