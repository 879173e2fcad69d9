/*
 * Places this object on the highest Map or StaticResource surface below it. A ray from 1000 units
 * above collects every such hit other than this object, FindMaxY keeps the highest point, and the
 * object moves there, optionally turning one axis to follow the hit normal. SetDefaultUp picks
 * that axis from the object's name before each placement, so the Up value set in the Inspector is
 * overwritten.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelneTo.Helper
{
	public class SetOnTerrain : MonoBehaviour 
	{
		public enum DirectionUp
		{
			Up,
			Down,
			Left,
			Right
		};
		public DirectionUp Up;

		Vector3 Position;
		Vector3 Normal;

		[ContextMenu("SetOnTerrain")]
		public void Set () 
		{
			Set(true);
		}

		public void Set (bool isRotate) 
		{
			SetDefaultUp();
			List<RaycastHit> listHit = FindPointOnMap();
			if(listHit.Count>0){
				RaycastHit maxYHit = FindMaxY(listHit);
				if(isRotate)
					SetUpRotation(maxYHit.normal);
				SetPosition(maxYHit.point);
			}
		}

		List<RaycastHit> FindPointOnMap()
		{
			List<RaycastHit> listHit = new List<RaycastHit>();
			RaycastHit[] hits = Physics.RaycastAll(transform.position + Vector3.up * 1000, Vector3.down);
			Debug.Log (hits.Length);
			foreach(RaycastHit hit in hits)
			{
				try
				{
					if(hit.collider.tag == "Map" || hit.collider.tag == "StaticResource")
					{
						if(!hit.collider.gameObject.Equals(this.gameObject))
							listHit.Add(hit);
					}
				}
				catch
				{
					Debug.Log(hit.collider.name);
				}
			}
			return listHit;
		}

		/// <summary>
		/// Needs a non-empty list, which Set checks first; on equal heights the earlier hit wins
		/// because only strictly higher points replace it.
		/// </summary>
		RaycastHit FindMaxY(List<RaycastHit> list)
		{
			int i = 0;
			float y = list[0].point.y;
			for(int j=1;j<list.Count;j++)
			{
				if(list[j].point.y>y)
				{
					i=j;
					y=list[j].point.y;
				}
			}
			return list[i];
		}

		/// <summary>
		/// Down and Left point the chosen axis against the normal; for example, Left makes
		/// transform.right face opposite the surface normal.
		/// </summary>
		void SetUpRotation(Vector3 normal)
		{
			Normal = normal;
			switch(Up)
			{
				case DirectionUp.Up:
				{
					transform.up = Normal;
					break;
				}
				case DirectionUp.Down:
				{
					transform.up = -Normal;
					break;
				}
				case DirectionUp.Right:
				{
					transform.right = Normal;
					break;
				}
				case DirectionUp.Left:
				{
					transform.right = -Normal;
					break;
				}
			}
		}

		void SetPosition(Vector3 position)
		{
			this.transform.position = Position = position;
		}

		/// <summary>
		/// Keeps the x and z Euler angles and replaces only the yaw with a random value from 0 to
		/// 360.
		/// </summary>
		public void SetRandomRotationY()
		{
			Vector3 eulerAngles = this.transform.rotation.eulerAngles;
			eulerAngles.y = Random.Range(0f,360f);
			this.transform.rotation = Quaternion.Euler(eulerAngles);
		}

		void SetDefaultUp()
		{
			if(name == "Stick"){
				Up = DirectionUp.Right;
			}
			else{
				Up = DirectionUp.Up;
			}
		}
	}
}
