// Stand-in for the EnhancedScroller library (EnhancedUI): no scrolling view, only the list of
// cells that the delegate hands it, parented under the scroller.
using System.Linq;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller {
	public interface IEnhancedScrollerDelegate {
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour {
	}

	public class EnhancedScroller : MonoBehaviour {
		public IEnhancedScrollerDelegate Delegate;
		public float ScrollPosition;

		/// <summary>
		/// Drops the old cells, scrolls to the top and asks the delegate for every cell.
		/// </summary>
		public void ReloadData() {
			foreach (Transform cell in transform.children.ToArray()) {
				Destroy(cell.gameObject);
			}
			ScrollPosition = 0;
			for (int i = 0; i < Delegate.GetNumberOfCells(this); i++) {
				Delegate.GetCellView(this, i, i).transform.parent = transform;
			}
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab) {
			return Instantiate(cellPrefab, new Vector3(), Quaternion.identity);
		}

		public void JumpToDataIndex(int dataIndex) {
			ScrollPosition = 0;
			for (int i = 0; i < dataIndex; i++) {
				ScrollPosition += Delegate.GetCellViewSize(this, i);
			}
		}
	}
}
