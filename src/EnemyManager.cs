/*
 * Spawns enemies, keeps the field topped up, picks which enemy moves next and declares the win
 * once enough are knocked out. Game events drive it: GameInit pools enemies through Init, and
 * GameStart schedules InitialEnemy. InitialEnemy places the first wave, then starts InsertEnemy,
 * which reschedules itself, and a repeating MoveEnemy. WaitForRevive halts both timers and
 * ReviveNow restarts them, while GameOver cancels every timer and destroys all enemies. allEnemies
 * holds every enemy pooled or spawned, activeEnemies those still fighting, and totalEnemyCreated
 * counts how many have entered play.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour 
{
	
	/// <summary>
	/// These prefabs are used only when Endless mode spawns a fresh enemy in CreateAnEnemy; pooling
	/// loads its prefabs from Resources instead.
	/// </summary>
	public GameObject smallEnemy,midEnemy,largeEnemy;

	
	/// <summary>
	/// MoveEnemy and MoveNow pick from this list, and its size caps new spawns at
	/// Constants.MAX_ENEMY_COUNT.
	/// </summary>
	private List<GameObject>  activeEnemies;
	/// <summary>
	/// In Level mode index n is the nth enemy to enter, so totalEnemyCreated doubles as the index
	/// of the next one.
	/// </summary>
	private List<GameObject> allEnemies;
	private int totalEnemyCreated = 0;
	private int gameLevel;

	/// <summary>
	/// Later enemies spawn with x and y each between -2.5 and 2.5.
	/// </summary>
	private const float xRange = 2.5f,yRange = 2.5f;
	
	/// <summary>
	/// InitialEnemy reads entry i for its ith enemy, so the first wave can hold at most four.
	/// </summary>
	private Vector2[] positionsPresets = new Vector2[]
	{
		new Vector2(-2.20f,2.20f),
		new Vector2(2.20f,2.20f),
		new Vector2(-2.20f,-2.20f),
		new Vector2(2.20f,-2.20f)
	};

	private bool isWaitForRevive = false;

	/// <summary>
	/// Static, so other classes can read the win target without a reference to the manager.
	/// </summary>
	public static int enemyToBeCreated;
	/// <summary>
	/// Reset in Start and raised by EnemyKO; the win fires when it equals enemyToBeCreated.
	/// </summary>
	public static int enemyKOCount;
	
	/// <summary>
	/// OnDisable removes these same five handlers, so a disabled or destroyed manager gets no
	/// further events.
	/// </summary>
	private void OnEnable()
	{
		GameEventManager.GameInit += Initialize;
		GameEventManager.GameStart += GameStarted;
		GameEventManager.WaitForRevive += HandleWaitForRevive;
		GameEventManager.GameRevived += HandleGameRevived;
		GameEventManager.GameOver += GameOver;
		
	}
	
	private void OnDisable()
	{
		GameEventManager.GameInit -= Initialize;
		GameEventManager.GameStart -= GameStarted;
		GameEventManager.WaitForRevive -= HandleWaitForRevive;
		GameEventManager.GameRevived -= HandleGameRevived;
		GameEventManager.GameOver -= GameOver;
		
	}
	
	
	
	// Use this for initialization
	void Start () 
	{
		activeEnemies = new List<GameObject>();
		if(allEnemies == null)
		{
			allEnemies = new List<GameObject>();
		}
		
		if(GameData._gameMode == GameMode.Level)
		{
			// Level mode must defeat exactly the sum of the three counts, e.g. 3+2+1 gives 6.
			enemyToBeCreated = GameData.enemiesForLevel.SmallEnemy+
				GameData.enemiesForLevel.MidEnemy+GameData.enemiesForLevel.LargeEnemy; 
			}
			
			else
			{
				// With this count, the win check in EnemyKO is reached only after 10000 knockouts.
				enemyToBeCreated = 10000;
			}
			
			totalEnemyCreated = 0;
			enemyKOCount = 0;
			}
			
			
			/// <summary>
			/// In Level mode this pools every enemy of the level up front, inactive, ordered
			/// small then mid then large; CreateAnEnemy depends on that order through
			/// totalEnemyCreated. Endless mode pools only four for the opening wave.
			/// </summary>
			void Init()
			{
				if(allEnemies == null)
				{
					allEnemies = new List<GameObject>();
				}
				
				totalEnemyCreated = 0;
				// Pooled enemies wait inactive here until InitialEnemy or CreateAnEnemy moves and
				// activates them.
				Vector2 pos = new Vector2(10,5);
				if(GameData._gameMode == GameMode.Level)
				{
					// Counting i from 1 gives each type its own band: with counts 3, 2, 1, i 1 to
					// 3 are small, 4 to 5 mid and 6 large. This loop reads enemyToBeCreated, so
					// Start must already have set it.
					for(int i = 1; i <= enemyToBeCreated;++i)
					{
						if(i <= GameData.enemiesForLevel.SmallEnemy)
						{
							GameObject go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Small"),pos,Quaternion.identity) as GameObject;
							go.transform.parent = this.transform;
							allEnemies.Add(go);
							go.SetActive(false);
						}
						
						else if(i > GameData.enemiesForLevel.SmallEnemy && 
						        i <= GameData.enemiesForLevel.MidEnemy+GameData.enemiesForLevel.SmallEnemy)
						        {
							GameObject go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Mid"),pos,Quaternion.identity) as GameObject;
							go.transform.parent = this.transform;
							allEnemies.Add(go);
							go.SetActive(false);
						}
						
						else if(i > GameData.enemiesForLevel.MidEnemy+GameData.enemiesForLevel.SmallEnemy &&
						        i <= GameData.enemiesForLevel.MidEnemy+GameData.enemiesForLevel.SmallEnemy
						        +GameData.enemiesForLevel.LargeEnemy)
						        {
							GameObject go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Large"),pos,Quaternion.identity) as GameObject;
							go.transform.parent = this.transform;
							allEnemies.Add(go);
							go.SetActive(false);
						}
						
					}
				}	
				
				else
				{
					for(int i = 1; i <= Constants.MAX_ENEMY_COUNT; ++i)
					{
						// Integer Random.Range excludes its upper bound, so ran is 1, 2 or 3, each
						// equally likely.
						int ran =  UnityEngine.Random.Range(1,4);
						GameObject go = null;
						
						switch(ran)
						{
							case 1:
								go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Small"),pos,Quaternion.identity) as GameObject;
								go.transform.parent = this.transform;
								allEnemies.Add(go);
								go.SetActive(false);
								break;
								
							case 2:
								go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Mid"),pos,Quaternion.identity) as GameObject;
								go.transform.parent = this.transform;
								allEnemies.Add(go);
								go.SetActive(false);
								break;
								
							case 3:
								go = Instantiate(Resources.Load("Prefabs/Enemies/Enemy_Large"),pos,Quaternion.identity) as GameObject;
								go.transform.parent = this.transform;
								allEnemies.Add(go);
								go.SetActive(false);
								break;
								
							default:
								
								break;
						}
					}
				}
			}
			
			
			void InitialEnemy()
			{
				int firstWaveCount = 0;
				// The first wave is the smaller of the level total and the cap: with 6 to defeat
				// and a cap of 4, it is 4.
				if(enemyToBeCreated <= Constants.MAX_ENEMY_COUNT)
				{
					firstWaveCount = enemyToBeCreated;
				}
				
				else
				{
					firstWaveCount = Constants.MAX_ENEMY_COUNT;
				}
				
				for(int i =0; i < firstWaveCount;++i)
				{
					allEnemies[i].transform.position = positionsPresets[i];
					allEnemies[i].SetActive(true);
					totalEnemyCreated++;
					activeEnemies.Add(allEnemies[i]);
				}
				
				// InsertEnemy then runs every ENEMY_DELAY seconds by rescheduling itself, while
				// MoveEnemy repeats every 2.5 s after a 2 s wait.
				Invoke("InsertEnemy",Constants.ENEMY_DELAY);
				InvokeRepeating("MoveEnemy",2.0f,2.5f);
			}
			
			void InsertEnemy()
			{
				// Once every enemy has entered, nothing more spawns, but the timer keeps running
				// until it is cancelled.
				if(totalEnemyCreated >= enemyToBeCreated)
				{
					Invoke("InsertEnemy",Constants.ENEMY_DELAY);
					return;
				}
				
				if(activeEnemies.Count < Constants.MAX_ENEMY_COUNT)
				{
					CreateAnEnemy();
					
				}
				
				Invoke("InsertEnemy",Constants.ENEMY_DELAY);
				}
				
				
				void CreateAnEnemy()
				{
					if(activeEnemies.Count >= Constants.MAX_ENEMY_COUNT)
					{
						return;
					}
					
					if(GameData._gameMode == GameMode.Level)
					{
						Vector2 pos = new Vector2(UnityEngine.Random.Range(-xRange,xRange),UnityEngine.Random.Range(-yRange,yRange));
						
						// Takes the next unused pooled enemy. In the 6-enemy example, after a
						// first wave of 4 this is index 4, the first mid enemy.
						allEnemies[totalEnemyCreated].transform.position = pos;
						allEnemies[totalEnemyCreated].SetActive(true);
						
						activeEnemies.Add(allEnemies[totalEnemyCreated]);
						totalEnemyCreated++;
					
					}
					
					else
					{
						// Endless mode creates a new enemy each time rather than drawing from the
						// pool, and still adds it to allEnemies so GameOver destroys it.
						Vector2 pos = new Vector2(UnityEngine.Random.Range(-xRange,xRange),UnityEngine.Random.Range(-yRange,yRange));
						int ran =  UnityEngine.Random.Range(1,4);
						GameObject go = null;
						switch(ran)
						{
							case 1:
								go = Instantiate(smallEnemy,pos,Quaternion.identity) as GameObject;
								break;
								
							case 2:
								go = Instantiate(midEnemy,pos,Quaternion.identity) as GameObject;
								break;
								
							case 3:
								go = Instantiate(largeEnemy,pos,Quaternion.identity) as GameObject;
								break;
								
							default:
								
								break;
						}
						go.transform.parent = this.transform;
						allEnemies.Add(go);
						
						activeEnemies.Add(go);
						totalEnemyCreated++;
					}
					
				}
				
				
				/// <summary>
				/// Matches on the transform's instance ID, so callers must pass that ID rather than
				/// the GameObject's.
				/// </summary>
				void EnemyKO(int enemyID)
				{
					for(int i = 0; i < activeEnemies.Count;++i)
					{
						if(activeEnemies[i].transform.GetInstanceID() == enemyID)
						{
							GameObject go = activeEnemies[i];
							activeEnemies.Remove(go);
							enemyKOCount++;
							GameData.enemiesBumped ++;
							
							// Player.gameWon is set before TriggerGameOver, so it is already true
							// while the GameOver handlers run.
							if(enemyKOCount == enemyToBeCreated)
							{
								Player.gameWon = true;
								GameEventManager.TriggerGameOver();
							}
							
							Destroy(go,0.5f);
						}
					}
				}
				
				void MoveEnemy()
				{
					if(isWaitForRevive)
					{
						return;
					}
					// Picks one active enemy at random; the count check prevents indexing into an
					// empty list.
					int  selectEnemy = UnityEngine.Random.Range(0,activeEnemies.Count);
					if(activeEnemies.Count > 0 && activeEnemies[selectEnemy]!= null)
					{
						activeEnemies[selectEnemy].GetComponent<Enemy>().MoveNow();
					}
				}
				
				/// <summary>
				/// Moves a random active enemy other than the one with this transform ID, working
				/// on a copy so activeEnemies stays unchanged.
				/// </summary>
				void MoveNow(int enemyID)
				{
					if(isWaitForRevive)
					{
						return;
					}
					List<GameObject>  obj = new List<GameObject>();
					obj.AddRange(activeEnemies);
					
					for(int i = 0; i < obj.Count;++i)
					{
						if(obj[i].transform.GetInstanceID() == enemyID)
						{
							GameObject go = obj[i];
							obj.Remove(go);
						}
					}
					
					int  selectEnemy = UnityEngine.Random.Range(0,obj.Count);
					if(obj.Count > 0 && obj[selectEnemy]!= null)
					{
						obj[selectEnemy].GetComponent<Enemy>().MoveNow();
					}
				}
			
			
			void Initialize()
			{
				Init();
			}
			
			
			void GameStarted()
			{
				// InitialEnemy runs 0.2 s after the start event rather than in the same frame.
				Invoke("InitialEnemy",0.2f);
			}
			
			void HandleWaitForRevive()
			{
				// Stopping both timers means no enemy moves or enters while the revive is pending.
				CancelInvoke("MoveEnemy");
				CancelInvoke("InsertEnemy");
				isWaitForRevive  = true;
			}
			
			void HandleGameRevived()
			{
				StartCoroutine(ReviveNow());
			}
			
			IEnumerator ReviveNow()
			{
				// After 1.5 s it clears the pause, restarts moves after 1 s at the usual 2.5 s
				// interval, and resumes inserting.
				yield return new WaitForSeconds(1.5f);
				isWaitForRevive  = false;
				InvokeRepeating("MoveEnemy",1.0f,2.50f);
				Invoke("InsertEnemy",Constants.ENEMY_DELAY);
			}
			
			void GameOver()
			{
				// Cancels every pending Invoke on this component, including the self-rescheduling
				// InsertEnemy.
				CancelInvoke();
				for(int i =0; i < allEnemies.Count;++i)
				{
					if(allEnemies[i]!= null)
					{
						Destroy(allEnemies[i],0.5f);
					}
				}
				// Both lists are left empty, and the next Init fills allEnemies again.
				allEnemies.Clear();
				activeEnemies.Clear();
			}
	}
