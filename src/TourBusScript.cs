using UnityEngine;

public class TourBusScript : MonoBehaviour {
	/// <summary>
	/// While true, CityBusStop lets no passengers out.
	/// </summary>
	public static bool triggercheck;
}
