using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Transform finish;

    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    /// <summary>
    /// Share of the track covered along z: 0 at the start position, 1 at the finish.
    /// </summary>
    public float GetCompletion()
    {
        return (transform.position.z - startPosition.z) / (finish.position.z - startPosition.z);
    }
}
