// Replacement for the EnhancedScroller plugin (EnhancedScroller, EnhancedScrollerCellView,
// IEnhancedScrollerDelegate): own code written from the callers.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// The data source of a scroller: how many cells, each one's height, and the view of each.
	/// </summary>
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public string cellIdentifier;
		public int dataIndex;

		/// <summary>
		/// Redraws the cell from its data; RefreshActiveCellViews calls it on each cell shown.
		/// </summary>
		public virtual void RefreshCellView()
		{
		}
	}

	/// <summary>
	/// A vertical list: the cells stacked top to bottom by their sizes. Only the cells that overlap
	/// the view (ScrollPosition to ScrollPosition + the scroller's height) are shown; the others
	/// are parked, inactive, for reuse.
	/// </summary>
	public class EnhancedScroller : MonoBehaviour
	{
		private IEnhancedScrollerDelegate FDelegate;
		private List<float> FTops = new List<float>();
		private float FTotal;
		private float FScroll_Position;
		private List<EnhancedScrollerCellView> FShown = new List<EnhancedScrollerCellView>();
		private List<EnhancedScrollerCellView> FParked = new List<EnhancedScrollerCellView>();
		private Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> FPrefab_Of = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();

		/// <summary>
		/// Setting the data source loads its cells.
		/// </summary>
		public IEnhancedScrollerDelegate Delegate
		{
			get { return FDelegate; }
			set
			{
				FDelegate = value;
				ReloadData();
			}
		}

		public float ScrollPosition
		{
			get { return FScroll_Position; }
			set
			{
				FScroll_Position = Mathf.Clamp(value, 0, Mathf.Max(0, FTotal - View_Height));
				Layout();
			}
		}

		private float View_Height
		{
			get { return GetComponent<RectTransform>().rect.height; }
		}

		/// <summary>
		/// Asks the data source again for every cell; _scrollPositionFactor (0 top, 1 bottom) places the view.
		/// </summary>
		public void ReloadData(float _scrollPositionFactor = 0)
		{
			foreach (EnhancedScrollerCellView _cell in FShown) Park(_cell);
			FShown.Clear();
			FTops.Clear();
			FTotal = 0;
			int _count = FDelegate == null ? 0 : FDelegate.GetNumberOfCells(this);
			for (int i = 0; i < _count; i++) {
				FTops.Add(FTotal);
				FTotal += FDelegate.GetCellViewSize(this, i);
			}
			ScrollPosition = _scrollPositionFactor * (FTotal - View_Height);
		}

		public void RefreshActiveCellViews()
		{
			foreach (EnhancedScrollerCellView _cell in FShown) _cell.RefreshCellView();
		}

		/// <summary>
		/// A parked cell made from _prefab, else a new copy of it under the scroller.
		/// </summary>
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView _prefab)
		{
			EnhancedScrollerCellView _cell = FParked.Find(_parked => FPrefab_Of[_parked] == _prefab);
			if (_cell != null) {
				FParked.Remove(_cell);
			} else {
				_cell = (EnhancedScrollerCellView)Object.Instantiate(_prefab);
				_cell.transform.SetParent(transform, false);
				FPrefab_Of[_cell] = _prefab;
			}
			_cell.gameObject.SetActive(true);
			return _cell;
		}

		private void Park(EnhancedScrollerCellView _cell)
		{
			_cell.gameObject.SetActive(false);
			FParked.Add(_cell);
		}

		/// <summary>
		/// Parks the cells gone out of the view, asks the data source for the ones come into it,
		/// and places the shown cells in order, top to bottom.
		/// </summary>
		private void Layout()
		{
			float _bottom = FScroll_Position + View_Height;
			List<EnhancedScrollerCellView> _kept = FShown.FindAll(_cell => FTops[_cell.dataIndex] < _bottom && FTops[_cell.dataIndex] + Size(_cell.dataIndex) > FScroll_Position);
			foreach (EnhancedScrollerCellView _cell in FShown) if (!_kept.Contains(_cell)) Park(_cell);
			FShown.Clear();
			for (int i = 0; i < FTops.Count && FTops[i] < _bottom; i++) {
				if (FTops[i] + Size(i) <= FScroll_Position) continue;
				EnhancedScrollerCellView _cell = _kept.Find(_old => _old.dataIndex == i);
				if (_cell == null) {
					_cell = FDelegate.GetCellView(this, i, i);
					_cell.dataIndex = i;
				}
				_cell.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, FScroll_Position - FTops[i]);
				_cell.transform.SetAsLastSibling();
				FShown.Add(_cell);
			}
		}

		private float Size(int _index)
		{
			return (_index + 1 < FTops.Count ? FTops[_index + 1] : FTotal) - FTops[_index];
		}
	}
}
