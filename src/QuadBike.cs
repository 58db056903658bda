/*
 * A vehicle script that Host adds to each of the two vehicle objects.
 */
using UnityEngine;

public class QuadBike : MonoBehaviour
{
	public Transform[] cameraSwitchView_dummy;
}
