/*
 * Destroys the assigned parent object on PlayEnd, skipping when unset.
 */
using UnityEngine;

public class PlayAnimalEnd : MonoBehaviour 
{
    public GameObject ParentObject;

    public void PlayEnd()
    {
        if (ParentObject)
        {
            Destroy(ParentObject);
        }
    }
}
