using UnityEngine;

// The player's vehicle: the weather follows its transform.
public class VehicleControl : MonoBehaviour
{
}
