/*
 * When a collider named "Body" leaves this trigger, this object's collider stops being a trigger
 * and becomes solid.
 */
using UnityEngine;

public class EnamyHandCheck : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Body")
        {
            GetComponent<Collider2D>().isTrigger = false;
        }
    }
}
