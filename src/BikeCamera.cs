/*
 * A camera script whose target the tests expect to be the chosen vehicle.
 */
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
	public Transform target;
	public Transform[] cameraSwitchView;
}
