/*
 * Holds an ordered list of waypoint transforms and publishes the most recently awakened container
 * through a static field. In the editor it draws each waypoint as a small sphere with a 20-unit
 * reach radius and links consecutive points with green lines. With three or more points it also
 * draws a line closing the loop from last to first.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Waypoints Container")]
public class RCC_AIWaypointsContainer : MonoBehaviour  {

	public Transform target;

	public List<Transform> waypoints = new List<Transform>();			// Waypoints.

	public static RCC_AIWaypointsContainer instance;

	void Awake (){
		// Each Awake overwrites the shared reference, so with several containers the one awakened
		// last is returned.
		instance = this;
	}

	void OnDrawGizmos (){
		
		for (int i = 0; i < waypoints.Count; i++) {

			// Null slots are skipped, so an empty entry draws nothing and breaks the line chain at
			// that point.
			if (waypoints [i] == null)
				continue;

			Gizmos.color = new Color (0, 1, 1, .3f);
			Gizmos.DrawSphere (waypoints [i].transform.position, 2f);				// Drawing waypoints sphere.
			Gizmos.DrawWireSphere (waypoints [i].transform.position, 20f);			// Drawing radius of reaching any waypoint.

			if (i < waypoints.Count - 1 && waypoints[i] != null && waypoints[i + 1] != null && waypoints.Count > 0) {

				Gizmos.color = Color.green;
				if (i < waypoints.Count - 1)
					Gizmos.DrawLine (waypoints [i].position, waypoints [i + 1].position);

				if (i < waypoints.Count - 2 && waypoints [waypoints.Count - 1] != null && waypoints [0] != null)
					Gizmos.DrawLine (waypoints [waypoints.Count - 1].position, waypoints [0].position);

			}

		}

	}

}
