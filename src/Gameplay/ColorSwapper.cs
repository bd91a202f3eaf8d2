/*
 * Serializable data record for one selectable material option, holding its display, lock, price
 * and ad fields for Inspector editing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CarChase.Core.Gameplay
{
	[System.Serializable]
	public class ColorSwapper 
	{
		public string Name;
		public Material Color;
		public int LockState;
		public Text PriceText;
		public Image AdImage;
		public int Cost;
		public bool RealCash;
		public bool Ad;
		public int PrefValue;
	}
}
