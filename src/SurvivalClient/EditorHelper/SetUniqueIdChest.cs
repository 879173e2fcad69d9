/*
 * Context-menu tool that gives each active LootChest a uniqueId of typeId × 1,000,000 plus a
 * per-type counter starting at 1. For example, the third chest of type 2 found gets 2000003. The
 * counters are reset on every run.
 */
using System.Collections.Generic;
using UnityEngine;
using WelneTo.Helper;

namespace SurvivalClient.EditorHelper
{
	public class SetUniqueIdChest : MonoBehaviour
	{
		private Dictionary<int, int> dicCount;
		private int maxCount = 1000000;
		
		[ContextMenu("SetID")]
		public void Set()
		{
			dicCount = new Dictionary<int, int>();
			LootChest[] chests = GameObject.FindObjectsOfType<LootChest>();
			foreach(LootChest chest in chests){
				int value = DictGetValue(chest.typeId);
				value++;
				chest.uniqueId = maxCount * chest.typeId + value;
				DictSetVlue(chest.typeId, value);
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
