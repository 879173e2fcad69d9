/*
 * Context-menu tool that numbers the ResourceObjects under each active UniqueIdGroupResources.
 * Each one gets the group's Type as its typeId, and its uniqueId is Type × 1,000,000 plus a
 * counter shared by all groups of that Type. For example, two type-5 groups with 3 and 2 resources
 * get 5000000–5000002 and then 5000003–5000004.
 */
using System.Collections.Generic;
using UnityEngine;
using WelneTo.Helper;

namespace SurvivalClient.EditorHelper
{
	public class SetUniqueIdResources : MonoBehaviour
	{
		private Dictionary<int, int> dicCount;
		private int maxCount = 1000000;
		
		[ContextMenu("SetID")]
		public void Set()
		{
			dicCount = new Dictionary<int, int>();
			UniqueIdGroupResources[] groupes = GameObject.FindObjectsOfType<UniqueIdGroupResources>();
			foreach(UniqueIdGroupResources groupe in groupes){
				int value = DictGetValue(groupe.Type);
				ResourceObject[] resources = groupe.gameObject.GetComponentsInChildren<ResourceObject>();
				for(int i=0;i<resources.Length;i++){
					resources[i].typeId = groupe.Type;
					// The id is assigned before the increment, so the first resource gets offset
					// 0, unlike the animal and chest tools.
					resources[i].uniqueId = maxCount * groupe.Type + value;
					value++;
				}
				DictSetVlue(groupe.Type, value);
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
