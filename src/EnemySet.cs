/*
 * Holds a level's small, mid and large enemy counts, a total and a panel type, all fixed at
 * construction; TotalEnemies returns t as passed, not the sum of the three counts.
 */
using UnityEngine;

public enum EnemyTypes
{
	One,
	Two,
	Three
}

public class EnemySet  {

	private int _smallEnemy,_midEnemy,_largeEnemy;
	private int _totalEnemy;
	private EnemyTypes _type;

	public EnemySet (int s,int m,int l,int t,EnemyTypes type) 
	{
		_smallEnemy = s;
		_midEnemy = m;
		_largeEnemy = l;
		_totalEnemy = t;
		_type = type;
	}

	public int SmallEnemy
	{ get { return _smallEnemy;} }

	public int MidEnemy
	{ get { return _midEnemy;} }

	public int LargeEnemy
	{ get { return _largeEnemy;} }

	public int TotalEnemies
	{ get { return _totalEnemy;} }

	public EnemyTypes EnemyType
	{ get { return _type;} }

}
