/*
 * Drives one enemy that turns its back to the player and, when its parent calls MoveNow, pushes
 * itself with physics force toward where the player stood at that moment. Update ends a move when
 * the enemy gets near its target, or when the player strays more than a unit from it and a fresh
 * MoveNow is then requested from the parent through SendMessage. FixedUpdate applies the force
 * only while moving and while the player is on the floor. Game events pause the enemy during
 * freeze and revive, collisions spawn impact effects sized by speed, and leaving the play area
 * reports a knockout or a tutorial clear to the parent.
 */
using UnityEngine;
using System.Collections;

public enum EnemyState
{
	Spwan,
	Idle,
	Attack,
	Freezed,
	Died,
	WaitForRevive
}

/// <summary>
/// Start reads this Rigidbody2D and FixedUpdate pushes it, so the component must be present.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : MonoBehaviour
{
	#region Fields

	public TrailRenderer tail;
	public float forceFactor = 20;
	public GameObject spwanEffect;
	public GameObject smallImpact;
	public GameObject midImpact;
	public GameObject largeImpact;
	public GameObject freezeEffect;
	public AudioSource enemyAS;
	public AudioClip lowBump;
	public AudioClip largeBump;

	private bool IsPowersExplained = true;
	/// <summary>
	/// One gate for all three impact sizes: spawning an effect clears it and CanCreate sets it
	/// again 0.25 s later, so at most one impact effect appears per quarter second.
	/// </summary>
	private bool canCreate = true;

	private GameObject playerGO;
	private Rigidbody2D _enemyBody;

	private Vector2 direction;
	private Vector2 directionToCenter;
	private Vector3 targetPos;
	private Quaternion qTo;

	private bool isMovingToTarget;
	private bool isLive;
	private bool isPlayerOnFloor;
	private bool isWaitForRevive;

	private EnemyState m_eCurrentState;
	private EnemyState m_ePrevState;

	#endregion


	#region Unity Functions

	void OnEnable()
	{
		GameEventManager.WaitForRevive += HandleWaitForRevive;
		GameEventManager.GameRevived += HandleGameRevived;
		GameEventManager.GameOver += GameOver;
		GameEventManager.FreezePower += HandleFreezePower;
		GameEventManager.FreezePowerOver += RemoveFreezePower;

        // The spawn effect shows for half a second. Hide then turns it off and, if freeze is
        // already active, shows the freeze effect, so an enemy spawned during a freeze also looks
        // frozen.
        spwanEffect.SetActive(true);
        Invoke("Hide", 0.5f);
	}

	void OnDisable()
	{
		GameEventManager.WaitForRevive -= HandleWaitForRevive;
		GameEventManager.GameRevived -= HandleGameRevived;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.FreezePower -= HandleFreezePower;
		GameEventManager.FreezePowerOver -= RemoveFreezePower;

        // Drops any pending Hide or CanCreate call so it cannot run while the enemy is disabled.
        CancelInvoke();
	}

	void Start()
	{
		_enemyBody = transform.GetComponent<Rigidbody2D>();
		tail.sortingLayerName = "GamePlay";
		tail.sortingOrder = 1;


		targetPos = Vector3.zero;

		playerGO = GameObject.FindWithTag(Constants.TAG_PLAYER);
		if (playerGO == null)
		{
			Debug.Log("Player not forund by enemy");
		}

		isLive = true;
		isPlayerOnFloor = true;
	}

	public void Reset()
	{
		isLive = true;
	}

    private void Hide()
    {
        spwanEffect.SetActive(false);

        if (GameData.IsFreezePowerActive)
        {
            freezeEffect.SetActive(true);
        }
    }

	void OnDestroy()
	{
        
	}

	void Update()
	{
		// Freeze and the revive wait stop rotation and move requests; FixedUpdate uses the same
		// check to stop force.
		if (GameData.IsFreezePowerActive || isWaitForRevive)
			return;
		
		// A squared distance of 0.75 is about 0.87 units; inside it the move counts as done and
		// the enemy coasts.
		if ((targetPos - transform.position).sqrMagnitude < 0.75f)
		{
			isMovingToTarget = false;
		}

		if (playerGO != null)
		{
			Vector3 sourceLookAt = playerGO.transform.position;
			Vector3 vectorToTarget = sourceLookAt - transform.position;
			// Negating makes the vector point from the player to the enemy, and the -90 offset
			// lines the sprite's up axis with it, turning at most 300 degrees per second.
			vectorToTarget = -vectorToTarget;
			float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
			qTo = Quaternion.AngleAxis(angle - 90, Vector3.forward);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, qTo, 300 * Time.deltaTime);

			// Player has moved away from the target, request a new move
			if (Vector3.Distance(targetPos, playerGO.transform.position) > 1 && isMovingToTarget)
			{
				isMovingToTarget = false;
				// The parent gets this enemy's instance ID; DontRequireReceiver means no error is
				// raised if the parent has no MoveNow handler.
				transform.parent.SendMessage("MoveNow", transform.GetInstanceID(), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void FixedUpdate()
	{
		if (GameData.IsFreezePowerActive || isWaitForRevive)
			return;
		
		// Force is the unit direction times forceFactor (20 by default), applied every physics
		// step until the move ends.
		if (isMovingToTarget && isPlayerOnFloor)
			_enemyBody.AddForce(direction * forceFactor, ForceMode2D.Force);
	}

	#endregion


	#region State Machine

	private void SetState(EnemyState newState)
	{
		if (m_eCurrentState != newState)
		{
			m_ePrevState = m_eCurrentState;
			m_eCurrentState = newState;
			StateChange();
		}
	}

	private void StateChange()
	{
		switch (m_eCurrentState)
		{
			case EnemyState.Spwan:
				break;

			case EnemyState.Idle:
				break;

			case EnemyState.Attack:
				break;

			case EnemyState.Freezed:
				break;

			case EnemyState.Died:
				break;

			case EnemyState.WaitForRevive:
				break;
		}
	}

	#endregion

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag(Constants.TAG_WALL) ||
		    other.gameObject.CompareTag(Constants.TAG_PLAYER))
		{
			isMovingToTarget = false;

			// Speed above 4 gives the large effect and sound, between 1 and 4 the mid effect and
			// low sound, and below 1 a silent small effect. A speed of exactly 1 or exactly 4
			// matches no branch. At speed 5 the large branch clears canCreate, so the mid branch
			// is skipped too.
			if (_enemyBody.velocity.magnitude > 4 && canCreate)
			{
				PlayBigBump();
				canCreate = false;
				GameObject go = Instantiate(largeImpact) as GameObject;
				go.transform.position = other.contacts[0].point;
				Destroy(go, .5f);              
				Invoke("CanCreate", .25f);               
			}

			if (_enemyBody.velocity.magnitude > 1)
			{
				if (_enemyBody.velocity.magnitude < 4 && canCreate)
				{
					PlayLowBump();
					canCreate = false;
					GameObject go = Instantiate(midImpact) as GameObject;
					go.transform.position = other.contacts[0].point;
					Destroy(go, .5f); 
					Invoke("CanCreate", .25f);
				}
			}
			else if (_enemyBody.velocity.magnitude < 1 && canCreate)
			{
				canCreate = false;
				GameObject go = Instantiate(smallImpact) as GameObject;
				go.transform.position = other.contacts[0].point;
				Destroy(go, .5f); 
				Invoke("CanCreate", .25f);
			}
		}
	}

	void PlayBigBump()
	{
		if (GameData.isSound && enemyAS != null)
		{
			enemyAS.PlayOneShot(largeBump);
		}
	}

	void PlayLowBump()
	{
		if (GameData.isSound && enemyAS != null)
		{
			enemyAS.PlayOneShot(lowBump);
		}
	}

	void CanCreate()
	{
		canCreate = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == Constants.TAG_EDGES)
		{
			// Halves the speed on touching an edge, for example 6 to 3, and ends the current move.
			_enemyBody.velocity = _enemyBody.velocity / 2;
			isMovingToTarget = false;
		}
	}

	// knock out the enemy when it leaves the play area
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == Constants.TAG_PLAY_AREA)
		{
			// isLive lets a knockout be reported only once until Reset sets it again; during the
			// tutorial a clear is sent instead of a knockout.
			if (isLive && !GameData.isTutorialOn)
			{
			    transform.parent.SendMessage("EnemyKO", transform.GetInstanceID(), SendMessageOptions.DontRequireReceiver);
				isLive = false;
			}
			else if (GameData.isTutorialOn)
			{
				transform.parent.SendMessage("TutorialClear", transform.GetInstanceID(), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetPosition(Vector2 pos)
	{
		transform.position = new Vector3(pos.x, pos.y, 0);
	}


	/// <summary>
	/// Takes the player's position at this moment and normalizes the direction, so the force does
	/// not depend on distance. Nothing happens if no player was found.
	/// </summary>
	public void MoveNow()
	{
		if (playerGO != null)
		{
			targetPos = playerGO.transform.position;
			Vector3 directionVector = targetPos - transform.position;
			direction = new Vector2(directionVector.x, directionVector.y);
			direction = direction.normalized;

			isMovingToTarget = true;
		}
	}

	#region Respond to Events

	void HandleWaitForRevive()
	{
		isMovingToTarget = false;
		isPlayerOnFloor = false;
		isWaitForRevive = true;
		// Puts the target far from the player at (100,10), so no move counts as reached until
		// MoveNow sets a new target.
		targetPos = new Vector3(100, 10, 0);
	}
	
	void HandleGameRevived()
	{
		StartCoroutine(ReviveHero());
	}

	IEnumerator ReviveHero()
	{
		// Enemies stay paused for 1.5 seconds after a revive before movement can resume.
		yield return new WaitForSeconds(1.5f);
		isMovingToTarget = false;
		isPlayerOnFloor = true;
		targetPos = new Vector3(100, 10, 0);
		isWaitForRevive = false;
	}

	/// <summary>
	/// Stops pushing, but Update still turns the enemy to face away from the player.
	/// </summary>
	void GameOver()
	{
		isMovingToTarget = false;
		isPlayerOnFloor = false;
	}

    void HandleFreezePower()
    {
        // Visual only; the pause itself comes from GameData.IsFreezePowerActive in Update and
        // FixedUpdate.
        freezeEffect.SetActive(true);
    }

    void RemoveFreezePower()
    {
        freezeEffect.SetActive(false);
    }

	#endregion
}
