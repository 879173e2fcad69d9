/*
 * Context-menu tool that moves each direct child whose name contains strPrefix under Groupe. It
 * walks the children from last to first because reparenting removes them from this transform's
 * child list.
 */
using UnityEngine;

namespace WelneTo.Helper
{
	public class SortToGrope : MonoBehaviour 
	{
		public string strPrefix;
		public Transform Groupe;
		[ContextMenu("Sort")]
		public void Sort () 
		{
			int count = transform.childCount;
			for(int i= count-1;i>=0;i--){
				Transform child = transform.GetChild(i);				
				Transform parent = GetParent(child);
				if(parent != null)
					child.transform.parent = parent;
			}
		}
		
		Transform GetParent (Transform child) 
		{
			if(child.name.Contains(strPrefix))
				return Groupe;
			return null;
		}
	}
}
