/*
 * Each time the panel is enabled, it fills the enemy-count labels for the current level with "X "
 * and the count, so a level with 3 small enemies shows "X 3".
 */
using UnityEngine;
using TMPro;
public class EnemyPanelInfo : MonoBehaviour {

	public EnemyTypes panelType;

	public TextMeshProUGUI smallCount,midCount,bigCount;

	void OnEnable () 
	{


		// Each type adds one more label: One shows small only, Two adds mid, and Three adds large.
		// Any missing label is skipped.
		switch(panelType)
		{
		case EnemyTypes.One:
			if(smallCount != null)
			{
				smallCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.SmallEnemy;
			}
			break;

		case EnemyTypes.Two:
			if(smallCount != null)
			{
				smallCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.SmallEnemy;
			}

			if(midCount != null)
			{
				midCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.MidEnemy;
			}
			break;

		case EnemyTypes.Three:
			if(smallCount != null)
			{
				smallCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.SmallEnemy;
			}
			
			if(midCount != null)
			{
				midCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.MidEnemy;
			}

			if(bigCount!= null)
			{
				bigCount.GetComponent<TextMeshProUGUI>().text = "X " + GameData.enemiesForLevel.LargeEnemy;
			}
			break;
		}
	}
}
