/*
 * Sizes a grid-laid scroll content panel to fit a target number of cells and makes sure that many
 * child cells exist and are active. FillItems resizes the content first. ActivateChild then shows
 * or hides the cells that already exist. AddNewPanelTemplate last clones the template for any
 * shortfall. itemCountLoad counts the cells created so far, and childObject keeps them in creation
 * order so subclasses can reach a cell by its grid index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
using UnityEngine.UI;
using Survival;
using Survival.Interface;
using Survival.Interface.Game.Inventory;

namespace Survival.Interface {
	public class FillScrollBox : MonoBehaviour {
		
		public RectTransform panelContentRectTransform;
		
		public RectTransform panelTemplateRectTransform;
		
		/// <summary>
		/// Looked up from the content panel on the first FillItems call and reused after that.
		/// </summary>
		private GridLayoutGroup _GridGroup;
		
		/// <summary>
		/// Number of cells instantiated so far; AddNewPanelTemplate only ever raises it.
		/// </summary>
		public int itemCountLoad;
		public int itemCountFill = 10;
		public int itemCountAll = 6;
		
		public List<GameObject> childObject;
		
		public void FillItems(int otherElement = 0)
		{
			if (_GridGroup == null)
			{
				_GridGroup = panelContentRectTransform.GetComponent<GridLayoutGroup>();
			}
			
			int constraintCount = _GridGroup.constraintCount;
			// Integer division gives the full rows, and one row is always added on top. Example:
			// itemCountAll 6 plus otherElement 1 with 4 columns gives 7/4 = 1, so the height
			// covers 2 rows. An exact multiple such as 8/4 = 2 still gets 3 rows.
			int constraintY = (itemCountAll + otherElement) / constraintCount;
			
			// Spacing is counted constraintCount + 1 times so that both outer edges get a gap as
			// well as each gap between columns.
			float sizeX = _GridGroup.cellSize.x * constraintCount + _GridGroup.spacing.x * (constraintCount + 1);
			float sizeY = _GridGroup.cellSize.y * (constraintY + 1) + _GridGroup.spacing.y * (constraintY + 1);
			panelContentRectTransform.sizeDelta = new Vector2(sizeX, sizeY);
			
			ActivateChild ();
			
			AddNewPanelTemplate();
		}
		
		void ActivateChild() {
		
			// Cells past itemCountAll are hidden rather than destroyed, so a later larger count
			// can reuse them. The childElements guard skips indexes that are not in the list yet.
			int childElements = childObject.Count - 1;
			for(int i = 0; i < itemCountAll; i++) {
				if(childElements >= i && childObject[i] != null) {
					childObject[i].SetActive(true);
				}
			}
			
			for(int i = itemCountAll; i < itemCountLoad; i++) {
				if(childElements >= i && childObject[i] != null) {
					childObject[i].SetActive(false);
				}
			}
		}

		void AddNewPanelTemplate() {
			
			// Only the missing cells are cloned. Each name encodes the row and column from the
			// grid constraint; for example, item 5 with 4 columns becomes Item_1_1.
			if(itemCountLoad < itemCountAll) {
				for (int item = itemCountLoad; item < itemCountAll; item++) {
					int line = item / _GridGroup.constraintCount;
					int column = item % _GridGroup.constraintCount;
					
					GameObject child = GameObject.Instantiate (panelTemplateRectTransform.gameObject);
					RectTransform childRT = child.GetComponent<RectTransform> ();
					child.SetActive (true);
					child.name = "Item_" + line + "_" + column;
					childRT.SetParent (panelContentRectTransform);
					// SetParent keeps the world scale by default, so the local scale is reset to
					// one to match the template's size inside the grid.
					child.transform.localScale = Vector3.one;
					childObject.Add (child);
				}
				
				itemCountLoad = itemCountAll;
			}
		}
	}
}
