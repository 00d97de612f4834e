/*
 * Each GUI pass draws a gray label near the top-left of the safe area, naming the build and any
 * active debug option, scaled to the screen height.
 */
using UnityEngine;

namespace DraneVan
{
	[AddComponentMenu("JalvaTixInternal/JalvaTixDebug")]
	public class JalvaTixDebug : MonoBehaviour
	{
		public float fontSize = 30f;

		public float top = 20f;

		public float left = 20f;

		public float screenHeightOfReference = 2048f;

		private GUIStyle style = new GUIStyle();

		private void OnGUI()
		{
			string text = "JalvaTix v0.1.7b4 debug";
			if (Juicy.JalvaTix.Settings.DebugFirebaseRemoteConfig)
			{
				text += "\n(Debug Firebase Remote Config)";
			}
			if (Juicy.JalvaTix.Settings.UseAdMobTestPlacements)
			{
				text = text + "\n(use Ad Mob Test Placements = " + Juicy.JalvaTix.Settings.NameOfTestPlacementToUse + ")";
			}
			// On a 1024-pixel-tall screen, num is 0.5, so a font size of 30 becomes 15 and offsets
			// of 20 become 10.
			float num = Screen.height / this.screenHeightOfReference;
			this.style.fontSize = (int)(this.fontSize * num);
			this.style.normal.textColor = Color.gray;
			Rect safeArea = Screen.safeArea;
			// Subtracting safeArea.yMax from Screen.height turns the safe area's top edge into a y
			// value measured from the top.
			GUI.Label(new Rect(safeArea.xMin + this.left * num, Screen.height - safeArea.yMax + this.top * num, 0f, 0f), text, this.style);
		}
	}
}
