/*
 * Keeps one scene TextMaster reachable through a cached static lookup, alongside a text asset and
 * a 3000-slot array.
 */
using UnityEngine;

public partial class TextMaster : MonoBehaviour {
	private static TextMaster instance;
	
	public TextAsset textAsset;
	private string[] couponCodes = new string[3000];

	public static TextMaster getInstance {
		get {
			if (instance == null) {
				// If the scene holds no TextMaster, this stays null and the search repeats on the
				// next access.
				instance = FindObjectOfType (typeof(TextMaster)) as TextMaster;
			}
			return instance;
		}
	}
}
