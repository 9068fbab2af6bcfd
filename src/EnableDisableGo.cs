/*
 * Mirrors this object's active state onto every listed object: all are activated on enable and
 * deactivated on disable.
 */
using UnityEngine;

public class EnableDisableGo : MonoBehaviour {
    public GameObject[] EnableObjects;

	 void OnEnable () 
	 {
        if (EnableObjects.Length > 0)
        {
            foreach (GameObject obj in EnableObjects)
            {
                obj.SetActive(true);
            }
        }
	}

    void OnDisable()
    {
        if (EnableObjects.Length > 0)
        {
            foreach (GameObject obj in EnableObjects)
            {
                // Entries that are null or destroyed are skipped here, whereas OnEnable does not
                // check them.
                if (obj)
                {
                    obj.SetActive(false);
                }
            }
        }
    }
}
