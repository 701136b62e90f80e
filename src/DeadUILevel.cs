using UnityEngine;

// The level part of the death and success screens; nothing calls into it.
public class DeadUILevel : MonoBehaviour
{
}
