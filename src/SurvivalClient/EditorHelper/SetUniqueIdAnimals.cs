/*
 * Context-menu tool that gives each active AnimalObject a uniqueId of typeId × 1,000,000 plus a
 * per-type counter starting at 1, so the second animal of type 7 found gets 7000002. Numbering
 * follows the order FindObjectsOfType returns.
 */
using System.Collections.Generic;
using UnityEngine;
using WelneTo.Helper;

namespace SurvivalClient.EditorHelper
{
	public class SetUniqueIdAnimals : MonoBehaviour
	{
		private Dictionary<int, int> dicCount;
		/// <summary>
		/// Width of each type's id range; counters must stay below it for ids to remain distinct
		/// across types.
		/// </summary>
		private int maxCount = 1000000;
		
		[ContextMenu("SetID")]
		public void Set()
		{
			dicCount = new Dictionary<int, int>();
			AnimalObject[] animals = GameObject.FindObjectsOfType<AnimalObject>();
			foreach(AnimalObject animal in animals){
				int value = DictGetValue(animal.typeId);
				value++;
				animal.uniqueId = maxCount * animal.typeId + value;
				DictSetVlue(animal.typeId, value);
			}
		}
		
		int DictGetValue(int key)
		{
			if(!dicCount.ContainsKey(key))
			{
				return 0;
			}
			return dicCount[key];
		}
		
		void DictSetVlue(int key, int val)
		{
			if(!dicCount.ContainsKey(key))
			{
				dicCount.Add(key, val);
			}
			else
			{
				dicCount[key] = val;
			}
		}
	}

}
