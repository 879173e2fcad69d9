using UnityEngine;

public class TargetUI : MonoBehaviour
{
    public void SetTargetPosition(Vector3 worldPosition)
    {
    }
}
