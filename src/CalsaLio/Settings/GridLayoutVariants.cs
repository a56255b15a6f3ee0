/*
 * Switches the GridLayoutGroup's padding, cell size and spacing based on how many children are
 * active. Each variant lists the child counts it serves. The first matching variant wins, the
 * default is used otherwise, and settings are applied only when the active count changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

namespace CalsaLio.Settings
{
	[RequireComponent(typeof(GridLayoutGroup))]
	public class GridLayoutVariants : MonoBehaviour
	{
		[System.Serializable]
		internal class GridLayoutVariant
		{
			[Tooltip("Splited by ; or , or / or space")]
			[SerializeField]
			private string indexes;
			[SerializeField]
			protected RectOffset padding = new RectOffset();
			[SerializeField]
			protected Vector2 cellSize = new Vector2(100, 100);
			[SerializeField]
			protected Vector2 spacing = Vector2.zero;
			
			public bool ContainsIndex(int index)
			{
				// "3, 4" splits into "3", "" and "4", so counts 3 and 4 match; matching is by
				// exact string.
				string[] indexesSplited = indexes.Split(';', ',', '/', ' ');
				return indexesSplited.Any(x => x.Equals(index.ToString()));
			}
			
			public void Apply(GridLayoutGroup gridLayoutGroup)
			{
				gridLayoutGroup.padding = padding;
				gridLayoutGroup.cellSize = cellSize;
				gridLayoutGroup.spacing = spacing;
			}
		}
		
		[SerializeField]
		private GridLayoutVariant defaultVariant;
		[SerializeField]
		private List<GridLayoutVariant> variants;
		
		private int lastChildrenCount = 0;
		private GridLayoutGroup grid;
		private GridLayoutGroup Grid 
		{ 
			get 
			{ 
				return grid != null ? grid : grid = GetComponent<GridLayoutGroup>();
			} 
		}
		
		private void Update()
		{
			// hasChanged is not cleared here, so once set this check runs every frame and relies
			// on the count guard below.
			if (transform.hasChanged)
				TryApplyVariant();
		}
		
		private void TryApplyVariant()
		{
			int activeChildrenCount = transform.Cast<Transform>().Count(x => x.gameObject.activeInHierarchy);
			GridLayoutVariant gridLayoutVariant = variants.FirstOrDefault(x => x.ContainsIndex(activeChildrenCount));
			
			if (gridLayoutVariant == null)
				gridLayoutVariant = defaultVariant;
				
			// lastChildrenCount starts at 0, so with no active children nothing is applied at
			// first.
			if (activeChildrenCount != lastChildrenCount)
			{
				gridLayoutVariant.Apply(Grid);
				lastChildrenCount = activeChildrenCount;
			}
		}
	}
}
