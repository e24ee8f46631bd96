using UnityEngine;

/// <summary>
/// On a police car or a hurdle: SwipHandler sends SplitCar when it is hit, and the car breaks into its
/// child parts.
/// </summary>
public class SplitCarScript : MonoBehaviour
{
    public void SplitCar()
    {
        // Each part is let go with a Rigidbody of its own, as ThrowAnimHandler lets go of a held object.
        while (transform.childCount > 0)
        {
            transform.GetChild(0).transform.gameObject.AddComponent<Rigidbody>();
            transform.GetChild(0).transform.SetParent(null);
        }
    }
}
