/*
 * Runs a Unity 2D player ball through a small state machine driven by GameEventManager events. A
 * start or revive respawns it at the origin; after a delay it enters Idle, where it spins with the
 * arrow shown. Holding the mouse pushes it each physics step toward directionPoint. Collisions
 * with walls or enemies spawn impact effects and sounds sized by speed. Leaving the play area
 * first triggers a revive wait, then game over, except in tutorial mode. A super power event
 * briefly sets huge mass and force until a coroutine restores the level-based values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Dead comes first: m_eCurrentState starts at the zero member, and SetState ignores the current
// state, so the first GameStart must find a state other than Init.
public enum PlayerState
{
    Dead,
    Init,
    Idle,
    Move,
    WaitForRevive,
    Revived
}

/// <summary>
/// Each tier is turned into concrete spin, force and mass numbers by SetPlayerPowers.
/// </summary>
public enum PowerLevel
{
    Low,
    Medium,
    High
}

[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    public GameObject arrow;
    public GameObject spwanEffect;
    public Transform directionPoint;

    //----- Players powers
    public TrailRenderer tail;
    public SpriteRenderer playerRenderer;
    public GameObject superPowerEffect;

    public PowerLevel spinLevel;
    public PowerLevel forceLevel;
    public PowerLevel weightLevel;

    public GameObject smallImpact;
    public GameObject midImpact;
    public GameObject largeImpact;

    public AudioSource playerAS;

    public AudioClip lowBump;
    public AudioClip largeBump;

    /// <summary>
    /// rotSpeed is applied as negative angular velocity in Idle; forceFactor scales the unit
    /// moveDirection on every FixedUpdate while moving.
    /// </summary>
    float rotSpeed;
    float forceFactor;

    /*  FOR TUTORIAL    */
    bool IsPowersExplained = true;

    Rigidbody2D _body;
    Vector2 moveDirection;
    int tutorialStep;

    /// <summary>
    /// Throttles impact effects: it is cleared when an effect spawns and set again by CanCreate
    /// 0.25 s later.
    /// </summary>
    bool canCreate = true;
    /// <summary>
    /// Set in Start and spent on the first exit from the play area; while it is false, the next
    /// exit ends the game.
    /// </summary>
    bool isFirstChance;
    bool canHitNow;
    /*************************************************/

    //----- States
    PlayerState m_eCurrentState;
    /// <summary>
    /// Read by StateChange to tell a revive from a fresh start when Init is entered.
    /// </summary>
    PlayerState m_ePrevState;

    /// <summary>
    /// Static, so one flag is shared by every Player; Init and ReviveHero clear it, and
    /// OnTriggerExit2D acts only while it is false.
    /// </summary>
    public static bool gameWon;

    Quaternion qTo;

    //////////////////////////////////////////////////////   Monobehaviour Methods

    void OnEnable()
    {
        // Subscriptions are paired with removals in OnDisable, so a disabled player reacts to no
        // game events.
        GameEventManager.GameStart += GameStarted;
        GameEventManager.WaitForRevive += HandleWaitForRevive;
        GameEventManager.GameRevived += HandleGameRevived;
        GameEventManager.GameOver += GameOver;
        GameEventManager.SuperPower += MakeSuperPowerful;
    }

    void OnDisable()
    {
        GameEventManager.GameStart -= GameStarted;
        GameEventManager.WaitForRevive -= HandleWaitForRevive;
        GameEventManager.GameRevived -= HandleGameRevived;
        GameEventManager.GameOver -= GameOver;
        GameEventManager.SuperPower -= MakeSuperPowerful;
    }

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector value with this object's AudioSource; if none exists it is null,
        // which the bump methods check.
        playerAS = GetComponent<AudioSource>();
        isFirstChance = true;

        if (playerRenderer == null)
        {
            Debug.Log("nulllllll");
            playerRenderer = GetComponent<SpriteRenderer>();
        }

        // Must be fetched before SetPlayerPowers, which writes its mass; RequireComponent ensures
        // a Rigidbody2D exists.
        _body = GetComponent<Rigidbody2D>();

        tail.sortingLayerName = "GamePlay";
        tail.sortingOrder = 1;
        
        arrow.SetActive(false);

        SetPlayerPowers();

        GameData.IsFreezePowerActive = false;
        GameData.ISSuperPowerActive = false;
    }

    /// <summary>
    /// Maps the three levels to values; for example, spin Medium, force High and weight Low give
    /// rotSpeed 250, forceFactor 105 and mass 1.5. It also undoes the super power values.
    /// </summary>
    void SetPlayerPowers()
    {
        switch (spinLevel)
        {
            case PowerLevel.Low:
                rotSpeed = 180f;
                break;
            case PowerLevel.Medium:
                rotSpeed = 250f;
                break;
            case PowerLevel.High:
                rotSpeed = 300f;
                break;
        }

        switch (forceLevel)
        {
            case PowerLevel.Low:
                forceFactor = 45f;
                break;
            case PowerLevel.Medium:
                forceFactor = 80f;
                break;
            case PowerLevel.High:
                forceFactor = 105f;
                break;
        }

        switch (weightLevel)
        {
            case PowerLevel.Low:
                _body.mass = 1.5f;
                break;
            case PowerLevel.Medium:
                _body.mass = 3f;
                break;
            case PowerLevel.High:
                _body.mass = 4f;
                break;
        }
    }


    //////////////////////////////////////////////////////   Custom Methods

    void Init()
    {
        // Respawns at the origin with the spawn effect. The state stays Init for 0.5 s until Idle
        // runs, so Update ignores input meanwhile.
        gameWon = false;

        if (playerRenderer == null)
        {
            Debug.Log("nulllllll");
            playerRenderer = GetComponent<SpriteRenderer>();
        }

        playerRenderer.enabled = true;
        tail.enabled = true;

        arrow.SetActive(true);

        transform.position = Vector3.zero;

        spwanEffect.SetActive(true);

        Invoke("Idle", 0.5f);
    }

    /// <summary>
    /// Same as Init except for the 1.5 s delay before Idle.
    /// </summary>
    void ReviveHero()
    {
        gameWon = false;

        if (playerRenderer == null)
        {
            Debug.Log("nulllllll");
            playerRenderer = GetComponent<SpriteRenderer>();
        }

        playerRenderer.enabled = true;
        tail.enabled = true;

        arrow.SetActive(true);

        transform.position = Vector3.zero;

        spwanEffect.SetActive(true);

        Invoke("Idle", 1.5f);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks both respawn paths.
    /// </summary>
    void Idle()
    {
        spwanEffect.SetActive(false);
        SetState(PlayerState.Idle);
    }

    void Update()
    {
        switch (m_eCurrentState)
        {
            case PlayerState.Init:
                break;

            case PlayerState.Idle:
                // A press that the EventSystem reports over a UI object for pointer id 0 does not
                // start a move.
                if (Input.GetMouseButtonDown(0) && EventSystem.current.IsPointerOverGameObject(0) == false)
                {
                    SetState(PlayerState.Move);
                    
                }

                break;

            case PlayerState.Move:
                // Releasing goes back to Idle, which stops the body and resumes spinning.
                if (Input.GetMouseButtonUp(0))
                {
                    SetState(PlayerState.Idle);
                }
                break;

            case PlayerState.Dead:
                break;
        }
    }

    void FixedUpdate()
    {
        // Force keeps being added while the button is held; the direction stays as it was computed
        // on entering Move.
        switch (m_eCurrentState)
        {
            case PlayerState.Move:
                _body.AddForce(moveDirection * forceFactor, ForceMode2D.Force);
                break;
        }
    }

    void SetState(PlayerState newState)
    {
        if (m_eCurrentState != newState)
        {
            m_ePrevState = m_eCurrentState;
            m_eCurrentState = newState;

            StateChange();
        }
    }

    /// <summary>
    /// Runs the entry actions of the new state. Revived calls SetState(Init) right away, so on that
    /// nested call the previous state is Revived and ReviveHero runs instead of Init.
    /// </summary>
    void StateChange()
    {
        switch (m_eCurrentState)
        {
            case PlayerState.Init:
                if (m_ePrevState == PlayerState.Revived)
                {
                    ReviveHero();
                }

                else
                {
                    Init();
                }

                break;


            case PlayerState.Idle:
                arrow.SetActive(true);
                // Stops drift and spins clockwise at rotSpeed, so directionPoint sweeps around the
                // ball while the player aims.
                _body.velocity = Vector2.zero;
                _body.angularVelocity = -rotSpeed;

                break;


            case PlayerState.Move:
                arrow.SetActive(false);
                _body.angularVelocity = 0f;
                // The direction is captured at the moment of the press, which is where the
                // spinning arrow pointed.
                CalculateDirection();
                break;


            case PlayerState.WaitForRevive:
                // Only hides the ball; the respawn comes through a later GameRevived event.
                Invoke("Hide", 0.25f);
                break;

            case PlayerState.Revived:
                SetState(PlayerState.Init);
                break;


            case PlayerState.Dead:

                // Cancels every pending Invoke on this behaviour, such as Idle and CanCreate,
                // before hiding.
                CancelInvoke();
                Invoke("Hide", 0.50f);
                break;
        }
    }

    void Hide()
    {
        playerRenderer.enabled = false;
        arrow.SetActive(false);
        tail.enabled = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Speed bands: above 7 gives a large effect and the big sound; between 4 and 7 gives a mid
        // effect and the low sound; below 1.5 gives a silent small effect. Speeds from 1.5 to 4,
        // and exactly 4 or 7, spawn nothing. Clearing canCreate keeps one contact to a single
        // band.
        if(other.gameObject.CompareTag("Wall") || other.gameObject.CompareTag("Enemy"))
        {
            if (_body.velocity.magnitude > 7f && canCreate)
            {
                PlayBigBump();
                canCreate = false;
                GameObject e = Instantiate(largeImpact) as GameObject;
                e.transform.position = other.contacts[0].point;
                Destroy(e, 0.5f);
                Invoke("CanCreate", 0.25f);
            }

            if (_body.velocity.magnitude > 4f && _body.velocity.magnitude < 7f && canCreate)
            {
                PlayLowBump();
                canCreate = false;
                GameObject e = Instantiate(midImpact) as GameObject;
                e.transform.position = other.contacts[0].point;
                Destroy(e,0.5f);
                Invoke("CanCreate", 0.25f);
            }
            
            if (_body.velocity.magnitude < 1.5f && canCreate)
            {
                canCreate = false;
                GameObject e = Instantiate(smallImpact) as GameObject;
                e.transform.position = other.contacts[0].point;
                Destroy(e, 0.5f);
                Invoke("CanCreate", 0.25f);
            }

            if(canHitNow == true)
            {
                canHitNow = false;
            }
        }
    }

    void PlayBigBump()
    {
        if(GameData.isSound && playerAS != null)
        {
            playerAS.PlayOneShot(largeBump);
        }
    }

    void PlayLowBump()
    {
        if (GameData.isSound && playerAS != null)
        {
            playerAS.PlayOneShot(lowBump);
        }
    }

    void CanCreate()
    {
        canCreate = true;
    }

    /// <summary>
    /// Fires when the ball leaves the PlayArea trigger, which counts as falling out.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "PlayArea")
        {
            if(GameData.isTutorialOn == false)
            {
                if (!gameWon && isFirstChance)
                {
                    gameWon = false;
                    isFirstChance = false;
                    GameEventManager.TriggerWaitForRevive();

                    // The string form matches the string StartCoroutine in MakeSuperPowerful. Any
                    // pending restore is dropped, and normal powers are set at once.
                    StopCoroutine("MakeNormal");
                    GameData.ISSuperPowerActive = false;
                    superPowerEffect.SetActive(false);
                    SetPlayerPowers();
                }

                else if (!gameWon && !isFirstChance)
                {
                    gameWon = false;
                    superPowerEffect.SetActive(false);
                    GameEventManager.TriggerGameOver();
                }
            }

            else
            {
                // In tutorial mode no chance is spent; the parent gets this instance's ID, and a
                // missing receiver is allowed.
                transform.parent.SendMessage("TutorialFail", transform.GetInstanceID(), SendMessageOptions.DontRequireReceiver);
            }
        }
    }


    /// <summary>
    /// Each game event is mapped to a state; SetState ignores a repeat of the current state.
    /// </summary>
    void GameStarted(){ SetState(PlayerState.Init);}
    
    void HandleWaitForRevive(){ SetState(PlayerState.WaitForRevive);}
    
    void HandleGameRevived(){ SetState(PlayerState.Revived);}

    void GameOver(){SetState(PlayerState.Dead);}

  
    /******************************* SUPER POWER ***************************/

    void MakeSuperPowerful()
    {
        GameData.ISSuperPowerActive = true;
        superPowerEffect.SetActive(true);

        // Even with mass 120, acceleration is about 41.7 units (5000/120), against 30 for low
        // force with low weight (45/1.5).
        _body.mass = 120f;
        forceFactor = 5000f;

        StartCoroutine("MakeNormal");
    }

    IEnumerator MakeNormal()
    {
        // After Constants.POWER_TIME seconds, the effect is hidden and the level-based mass and
        // force return.
        yield return new WaitForSeconds(Constants.POWER_TIME);
        GameData.ISSuperPowerActive = false;
        superPowerEffect.SetActive(false);
        SetPlayerPowers();
    }

    /******************************* Manage DIRECTION ***************************/

    void CalculateDirection()
    {
        // Normalizing makes the push size depend only on forceFactor. A directionPoint at the
        // ball's centre would give a zero vector and no push.
        Vector3 tempDir = directionPoint.position - transform.position;
        moveDirection = new Vector2(tempDir.x, tempDir.y);
        moveDirection = moveDirection.normalized;
    }
}
