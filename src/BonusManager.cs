/*
 * Spawns a bonus at the origin every MinTimeToCreateBonus to MaxTimeToCreateBonus seconds, either
 * a random prefab from Resources/Prefabs/Bonuses or the single BonusPrefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusManager : MonoBehaviour
{
		public GameObject BonusPrefab;
		public float MinTimeToCreateBonus = 10;
		public float MaxTimeToCreateBonus = 15;
		public bool RandomSpawnBonus = true;
		
		/// <summary>
		/// This is the first wait only; each spawn then draws the next delay.
		/// </summary>
		private float timeToCreateBonus = 10;
		
		private int controlRepeatBonus;
		private int randomBonus;
		
		private GameObject[] prefabs;
		
		void Start()
		{
				prefabs = Resources.LoadAll<GameObject>("Prefabs/Bonuses");
				
				StartCoroutine(CreateBonus());
		}

		IEnumerator CreateBonus()
		{
				while(true)
				{
						yield return new WaitForSeconds(timeToCreateBonus);
						
						if(RandomSpawnBonus)
							RandomCreate();
						else
							ManualCreate();
				}
		}
		
		void RandomCreate()
		{
				timeToCreateBonus = Random.Range(MinTimeToCreateBonus, MaxTimeToCreateBonus);

				// Redraws until the index differs from the previous spawn; both start at zero, so
				// the loop runs at least once.
				while(randomBonus == controlRepeatBonus) {
						randomBonus = Random.Range(0, prefabs.Length);
				}
				
				controlRepeatBonus = randomBonus;
				
				// Bonus.Start then moves it to its own spawn point.
				Instantiate(prefabs[randomBonus], Vector3.zero, Quaternion.identity);
		}
		
		void ManualCreate()
		{
				timeToCreateBonus = Random.Range(MinTimeToCreateBonus, MaxTimeToCreateBonus);
				Instantiate(BonusPrefab, Vector3.zero, Quaternion.identity);
		}
}
